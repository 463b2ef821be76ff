/*
 * Scene controller that logs a scene event on start, shows the loading overlay when an
 * interstitial is shown, and steps to the previous or next build index.
 */
using UnityEngine;
using UnityEngine.UI;
using EldeMex;

public class OperationMain : MonoBehaviour 
{
	
	public GameObject Loading;

	// Use this for initialization
	void Start () 
	{
        // With characterID 0 the event name is "Scene_2_1_6".
        DMAD.Instance.LogEvent("Scene_2_" + (GameManager.Instance.characterID + 1) + "_6");

        if (DMAD.Instance.ShowInterstitial("6"))
            Loading.SetActive(true);
    }
	
	// Update is called once per frame
	void Update () 
	{

	}

	public void BackButton()
	{
		// Navigation relies on build order: the previous and next scenes must sit at adjacent
		// build indices.
		Application.LoadLevel (Application.loadedLevel - 1);
	}

	public void onNextClick()
	{
		Application.LoadLevel (Application.loadedLevel + 1);
	}
}
