/*
 * Logs a scene event through RALNELOR and may show an interstitial on start, hides the back popup
 * on Escape, and steps to the previous or next scene by build index.
 */
using UnityEngine;

public class BoneSceneScript : MonoBehaviour {
	
	public GameObject backbuttonPopup;
	public GameObject Loading;
	
	// Use this for initialization
	void Start () {
		
		// characterID is offset by one, so character 0 logs "Scene_2_1_7".
		RALNELOR.Instance.LogEvent("Scene_2_"+(GameManager.Instance.characterID+1)+"_7");

		if(RALNELOR.Instance.ShowInterstitial("7"))
		{
			Loading.SetActive(true);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			backbuttonPopup.SetActive(false);
		}
	}
	
	public void BackButton()
	{
		Application.LoadLevel(Application.loadedLevel-1);
	}
	
	public void onNextClick()
	{
		Application.LoadLevel(Application.loadedLevel + 1);
	}
}
