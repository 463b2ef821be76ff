/*
 * Drag step for the first opener. A press shows the opener pointer, enlarges and tilts the tool
 * and stores the grab offset; dragging follows the mouse until its box overlaps the pointer's box.
 * On contact it plays the sound, snaps upright to a fixed spot and slides Picker2 in, and IsDone
 * then blocks further press and release handling. Releasing earlier hides the pointer and returns
 * the tool to its rest pose.
 */
using UnityEngine;

public class OpenerScript : MonoBehaviour 
{
	public GameObject OpenerPointer;
	public GameObject Picker2;
	Vector3 ScreenPoint;
	Vector3 Offset;
	bool IsDone;
	bool isDragging;
	// Use this for initialization
	void Start () 
	{
		
	}

	void OnMouseDown()
	{
		if(!IsDone)
		{
			OpenerPointer.SetActive(true);
			iTween.ScaleTo(gameObject,iTween.Hash("x",1F,"y",1F,"time",0.1F,"easetype",iTween.EaseType.linear));
			iTween.RotateTo(gameObject,iTween.Hash("z",-25F,"time",0.1F,"easetype",iTween.EaseType.linear));
			ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,0));
			gameObject.GetComponent<ScaleTo>().enabled = false;
		}
	}

	void OnMouseUp()
	{
		if(!IsDone)
		{
			OpenerPointer.SetActive(false);
			// The two-argument Vector3 constructor sets z to 0.
			gameObject.transform.position = new Vector3(2.41F,-3.20F);
			iTween.ScaleTo(gameObject,iTween.Hash("x",0.8F,"y",0.8F,"time",0.1F,"easetype",iTween.EaseType.linear));
			iTween.RotateTo(gameObject,iTween.Hash("z",-77.5F,"time",0.1F,"easetype",iTween.EaseType.linear));
			gameObject.GetComponent<ScaleTo>().enabled = true;
		}
	}

	void OnMouseDrag()
	{
		if(isDragging)
			return;
		Vector3 position = new Vector3(Input.mousePosition.x,Input.mousePosition.y,0);
		Vector3 Curposition = Camera.main.ScreenToWorldPoint(position) + Offset;
		transform.position = Curposition;
		// Only the bounds overlap is tested; the pointer collider's enabled flag is not consulted.
		if(gameObject.GetComponent<BoxCollider>().bounds.Intersects(OpenerPointer.GetComponent<BoxCollider>().bounds))
		{
			OpenerPointer.SetActive(false);
			gameObject.GetComponent<AudioSource>().enabled = true;
			IsDone = true;
			isDragging = true;
			// A zero-length rotate tween, so the tool turns upright without a visible spin.
			iTween.RotateTo(gameObject,iTween.Hash("z",0F,"time",0F,"easetype",iTween.EaseType.linear));
			gameObject.transform.position = new Vector3(0.3F,-1.47F,0);
			iTween.ScaleTo(gameObject,iTween.Hash("x",0.8F,"y",0.8F,"time",0.2F,"easetype",iTween.EaseType.linear));
			Picker2.SetActive(true);
			iTween.MoveTo(Picker2,iTween.Hash("x",2.28F,"time",0.7F,"easetype",iTween.EaseType.linear));
			IsDone = true;
		}

	}
}
