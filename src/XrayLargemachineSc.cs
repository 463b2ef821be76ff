/*
 * One-tap step. The machine's sound is on from Start. The first press shrinks the machine, sets
 * IsDone so later presses return early, and schedules onComplete2. That method silences the sound,
 * hides the X-ray point, shows stars, slides the machine off to the left and brings in the picker,
 * bottle and cotton.
 */
using UnityEngine;

public class XrayLargemachineSc : MonoBehaviour 
{

	public GameObject XrayPoint;
	public GameObject StarParticles;
	public GameObject Picker;
	public GameObject Bottel;
	public GameObject Cotton;
	Vector3 ScreenPoint;
	Vector3 Offset;
	bool IsDone;
	// Use this for initialization
	void Start () 
	{
		gameObject.GetComponent<AudioSource>().enabled = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	void OnMouseDown() 
	{
		if(IsDone)
			return;
		IsDone = true;
			
		iTween.ScaleTo(gameObject,iTween.Hash("x",0.5F,"y",0.5F,"time",0.5F,"easetype",iTween.EaseType.linear));
		ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		
		Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,0));
		// Invoke matches the 0.5 s shrink, so the step finishes as the scale tween ends. Only the
		// first press schedules it.
		Invoke("onComplete2",0.5F);
	}

	public void onComplete2()
	{
		gameObject.GetComponent<AudioSource>().enabled = false;
		XrayPoint.SetActive(false);
		Debug.Log("OnComp");
		StarParticles.SetActive(true);
		// All four moves take 0.5 s; the picker, bottle and cotton stop at x 2.23, 1.88 and 1.52,
		// which lines them up side by side.
		iTween.MoveTo(gameObject,iTween.Hash("x",-7F,"time",0.5F,"easetype",iTween.EaseType.linear));
		Picker.SetActive(true);
		iTween.MoveTo(Picker,iTween.Hash("x",2.23F,"time",0.5F,"easetype",iTween.EaseType.linear));
		Bottel.SetActive(true);
		iTween.MoveTo(Bottel,iTween.Hash("x",1.88F,"time",0.5F,"easetype",iTween.EaseType.linear));
		Cotton.SetActive(true);
		// The flag is set on the shared GameManager instance at the moment the cotton is shown.
		GameManager.Instance.Cotton = true;
		iTween.MoveTo(Cotton,iTween.Hash("x",1.52F,"time",0.5F,"easetype",iTween.EaseType.linear));
	}
}
