/*
 * On start, shows the character picked by characterID, logs an event and may show an interstitial.
 * Its buttons open the URLs RALNELOR returns, load the main menu, or confirm a next patient by
 * setting IsHome and loading build index 2.
 */
using UnityEngine;

public class LastScene : MonoBehaviour {
	
	public GameObject NextSurgeryPopUp;
	public GameObject characters;
	public GameObject Loading;
	
	// Use this for initialization
	void Start () {
		
		// The child order under characters must match characterID; an index past the last child
		// makes GetChild throw.
		characters.transform.GetChild(GameManager.Instance.characterID).gameObject.SetActive(true);
		RALNELOR.Instance.LogEvent("Scene_2_"+(GameManager.Instance.characterID+1)+"_9");

		if(RALNELOR.Instance.ShowInterstitial("9"))
		{
			Loading.SetActive(true);
		}
	}

	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			NextSurgeryPopUp.SetActive(false);
		}
	}
		
	public void MoreFun()
	{
		Application.OpenURL(RALNELOR.Instance.ShowMoreFun());
	}
	
	public void RateUs()
	{
		Application.OpenURL(RALNELOR.Instance.ShowRateUs());
	}
	
	public void NextPatient()
	{
		NextSurgeryPopUp.SetActive(true);
	}
	
	public void Home()
	{
		Application.LoadLevel("MainMenu");
	}
	
	public void Yes()
	{
		GameManager.Instance.IsHome = true;
		Application.LoadLevel(2);
	}
}
