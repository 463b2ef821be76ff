/*
 * Scene controller for the stitch stage. It logs the scene event and shows the loading overlay
 * when an interstitial is shown. Each button press sends one scalpel off screen and adds to count.
 * When count reaches 2, Update starts the wound animation and sound, shows stars and brings in the
 * needle.
 */
using UnityEngine;
using UnityEngine.UI;
using EldeMex;

public class StitchScene : MonoBehaviour 
{
	public GameObject backbuttonPopup;
	public GameObject StarParticles;
	public GameObject Point1;
	public GameObject Point2;
	public GameObject Needel;
	public GameObject Wound;
	public GameObject Scalpel1;
	public GameObject Scalpel2;
	public GameObject Loading;
	public int count;
	bool IsZoom;
	// Use this for initialization
	void Start () 
	{
        DMAD.Instance.LogEvent("Scene_2_" + (GameManager.Instance.characterID + 1) + "_8");

        if (DMAD.Instance.ShowInterstitial("8"))
            Loading.SetActive(true);
    }
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape only hides the back-button popup; it does not leave the scene.
			backbuttonPopup.SetActive(false);
		}
		// Any two calls to Button1 or Button2 reach 2; the count++ below moves it to 3, so this
		// setup runs once.
		if(count == 2)
		{
			Wound.GetComponent<Animator>().enabled = true;
			Wound.GetComponent<AudioSource>().enabled = true;
			StarParticles.SetActive(true);
			Needel.SetActive(true);
			iTween.MoveTo(Needel,iTween.Hash("x",2.43F,"time",0.7F,"easetype",iTween.EaseType.linear));
			count++;
		}

	}

	public void Button1()
	{
		Scalpel1.GetComponent<AudioSource>().enabled = true;
		count++;
		iTween.MoveTo(Scalpel1,iTween.Hash("x",6F, "time",0.7F, "easetype",iTween.EaseType.linear));
		Point1.SetActive(false);
	}

	public void Button2()
	{
		Scalpel2.GetComponent<AudioSource>().enabled = true;
		count++;
		iTween.MoveTo(Scalpel2,iTween.Hash("x",-6F, "time",0.7F, "easetype",iTween.EaseType.linear));
		Point2.SetActive(false);
	}

	public void BackButton()
	{
		Application.LoadLevel (Application.loadedLevel - 1);
	}

	public void onNextClick()
	{
		Application.LoadLevel (Application.loadedLevel + 1);
	}
}
