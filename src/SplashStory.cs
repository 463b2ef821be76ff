/*
 * Runs a story screen: it logs the visit, slides the doctor and glass in, shows the chosen
 * character, and slides the Next button in after a second; the buttons step to the adjacent scene.
 */
using UnityEngine;

public class SplashStory : MonoBehaviour {

    public GameObject Characters,Loading,Doctor,Glass,Next;

	// Use this for initialization
	void Start () {

        // The id is shifted to start at 1, so characterID 0 logs "Scene_2_1_3".
        DMAD.Instance.LogEvent("Scene_2_" + (GameManager.Instance.characterID + 1) + "_3");
        if (DMAD.Instance.ShowInterstitial("3"))
        {
            Loading.SetActive(true);
        }
        iTween.MoveTo(Doctor, iTween.Hash(
                   "x", 1.36f,
                   "time", 1f,
                   "easetype", iTween.EaseType.linear
                   ));
        iTween.MoveTo(Glass, iTween.Hash(
                   "x", -1.05f,
                   "time", 1f,
                   "easetype", iTween.EaseType.linear
                   ));
        // Children of Characters must be ordered by character id.
        Characters.transform.GetChild(GameManager.Instance.characterID).gameObject.SetActive(true);
        // One second matches the tween time, so Next arrives once the other tweens have stopped.
        Invoke("ShowNext", 1f);
	}
	


    public void ShowNext()
    {
        iTween.MoveTo(Next, iTween.Hash(
                   "x", 2.54f,
                   "time", 1f,
                   "easetype", iTween.EaseType.linear
                   ));
    }

    public void NextButton()
    {
        Application.LoadLevel(Application.loadedLevel + 1);
    }

    public void BackButton()
    {
        Application.LoadLevel(Application.loadedLevel - 1);
    }
}
