/*
 * Cleaning step where the picker is rubbed over a blood effect. Start empties a progress bar. Each
 * drag frame spent over the blood's enabled box fades the blood sprite and grows the bar. When the
 * bar is full, the picker shows its first child, locks input, hides the bar and slides off;
 * onComplete then deactivates it. Releasing early hides the bar but keeps the progress made.
 */
using UnityEngine;

public class PickerRed : MonoBehaviour 
{
	public GameObject Pbar;
	public GameObject BloodEffect;
	Vector3 ScreenPoint;
	Vector3 Offset;
	bool IsDone;
	bool isDragging;
	// Use this for initialization
	void Start () 
	{
		BloodEffect.GetComponent<BoxCollider>().enabled = true;
		 // The bar's first child starts at y scale 0, which means empty.
		 Pbar.transform.GetChild(0).transform.localScale = new Vector3(1F, 0, 1F);
    }
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	void OnMouseDown()
	{
		if(!IsDone)
		{
			Pbar.SetActive(true);
			iTween.ScaleTo(gameObject,iTween.Hash("x",1F,"y",1F,"time",0.5F,"easetype",iTween.EaseType.linear));
			iTween.RotateTo(gameObject,iTween.Hash("z",-20F,"time",0.5F,"easetype",iTween.EaseType.linear));
			ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			
			Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,0));
		}
	}

	void OnMouseUp()
	{
		if(!IsDone)
		{
			Pbar.SetActive(false);
			iTween.ScaleTo(gameObject,iTween.Hash("x",0.8F,"y",0.8F,"time",0.5F,"easetype",iTween.EaseType.linear));
			iTween.RotateTo(gameObject,iTween.Hash("z",0F,"time",0.5F,"easetype",iTween.EaseType.linear));
			gameObject.transform.position = new Vector3(2.19F,-3.19F,0);
		}
	}

	void OnMouseDrag()
	{
		if(isDragging)
			return;
		Vector3 position = new Vector3(Input.mousePosition.x,Input.mousePosition.y,0);
		Vector3 Curposition = Camera.main.ScreenToWorldPoint(position) + Offset;
		transform.position = Curposition;
		if(gameObject.GetComponent<BoxCollider>().bounds.Intersects(BloodEffect.GetComponent<BoxCollider>().bounds) && BloodEffect.GetComponent<BoxCollider>().enabled == true)
		{
            // Each overlapping frame lowers alpha by 0.01 and resets RGB to white, so progress
            // depends on frames held in contact, not on distance moved.
            BloodEffect.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, BloodEffect.GetComponent<tk2dSprite>().color.a - 0.01f);
            Pbar.transform.GetChild(0).transform.localScale = new Vector3(1F, Pbar.transform.GetChild(0).transform.localScale.y + 0.01F, 1F);
            // The test passes once y is within 0.01 of 1, which takes roughly 100 overlapping
            // frames from empty; float rounding decides the exact frame.
            if (Mathf.FloorToInt(Pbar.transform.GetChild(0).transform.localScale.y + 0.01F) == 1)
            {
                transform.GetChild(0).gameObject.SetActive(true);
				IsDone = true;
				isDragging = true;
				// The callback fires when the 0.7 s slide off screen ends.
				iTween.MoveTo(gameObject, iTween.Hash("x", -7d, "time", 0.7F, "easetype", iTween.EaseType.linear, "oncomplete", "onComplete", "oncompletetarget", gameObject));
                Pbar.SetActive(false);
            }
        }
	}

	public void onComplete()
	{
		gameObject.SetActive(false);
	}
}
