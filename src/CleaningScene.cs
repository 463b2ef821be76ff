/*
 * Logs a scene event built from characterID and shows Loading when ShowInterstitial("5") returns
 * true; the click handlers load the next or previous scene by build index.
 */
using UnityEngine;

public class CleaningScene : MonoBehaviour
{
    public GameObject Loading;
 
    // Use this for initialization
    void Start()
    {
		// characterID 0 gives the event name Scene_2_1_5.
		DMAD.Instance.LogEvent("Scene_2_" + (GameManager.Instance.characterID + 1) + "_5");
		if (DMAD.Instance.ShowInterstitial("5"))
		{
			Loading.SetActive(true);
		}
    }

    public void onNextClick()
    {
        Application.LoadLevel(Application.loadedLevel + 1);
    }

    public void onBackClick()
    {
        Application.LoadLevel(Application.loadedLevel - 1);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
