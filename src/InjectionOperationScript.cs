/*
 * Drag step for the injection. A press enlarges and turns the syringe, shows the injection point
 * and records the grab offset; dragging moves it with the mouse until its box overlaps the point's
 * enabled box. The syringe then locks at a fixed spot and animates two of its children over 1 s.
 * The scale tween's callback, onComplete, shows stars, slides the syringe off to the left and
 * brings in the scalpel. Releasing before contact hides the point and returns the syringe to its
 * rest pose.
 */
using UnityEngine;
using EldeMex;

public class InjectionOperationScript : MonoBehaviour 
{
    public GameObject StarParticles;
    public GameObject Scalpel;					
	public GameObject InjectionPoint;			
	Vector3 ScreenPoint;
	Vector3 Offset;
	bool IsDone;
	bool isDragging;
	// Use this for initialization
	void Start () 
	{
		// The drag check requires this collider to be enabled, so the step cannot complete without
		// it.
		InjectionPoint.GetComponent<BoxCollider>().enabled = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	/// <summary>
	/// Each press resets IsDone and isDragging, so a new drag can start until the injection point
	/// is reached; after that a press does nothing.
	/// </summary>
	void OnMouseDown()
	{
		if(IsDone)
			return;
		InjectionPoint.SetActive(true);
		IsDone = false;
		isDragging = false;
		iTween.ScaleTo(gameObject,iTween.Hash("x",0.8F,"y",0.8F,"time",0.5F,"easetype",iTween.EaseType.linear));
		iTween.RotateTo(gameObject,iTween.Hash("z",-128.6F,"time",0.5F,"easetype",iTween.EaseType.linear));
		gameObject.GetComponent<ScaleTo>().enabled = false;
		ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		
		// Offset keeps the grab point under the cursor while dragging.
		Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,0));
	}

	void OnMouseUp()
	{
		if(!IsDone)
		{
			InjectionPoint.SetActive(false);
			iTween.ScaleTo(gameObject,iTween.Hash("x",0.7F,"y",0.7F,"time",0.5F,"easetype",iTween.EaseType.linear));
			iTween.RotateTo(gameObject,iTween.Hash("z",-101.9F,"time",0.5F,"easetype",iTween.EaseType.linear));
			// Position snaps at once, while scale and rotation tween back over 0.5 s.
			gameObject.transform.position = new Vector3(2F,-3.92F,0);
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
		// Both conditions are needed: the boxes must overlap and the point's collider must be
		// enabled.
		if(gameObject.GetComponent<BoxCollider>().bounds.Intersects(InjectionPoint.GetComponent<BoxCollider>().bounds) && InjectionPoint.GetComponent<BoxCollider>().enabled == true)
		{
			gameObject.GetComponent<AudioSource>().enabled = true;
			InjectionPoint.SetActive(false);
			IsDone = true;
			isDragging = true;
			gameObject.transform.position = new Vector3(-0.01F, -0.04F, 0);
			// Children are picked by index, so reordering the syringe's children changes which
			// part moves and which part shrinks.
			iTween.MoveTo(gameObject.transform.GetChild(2).gameObject,iTween.Hash("x",0F,"y",0.43,"time",1F,"easetype",iTween.EaseType.linear, "islocal", true));
			// Only this 1 s scale tween carries the onComplete callback; it matches the child
			// move's duration.
			iTween.ScaleTo(gameObject.transform.GetChild(1).gameObject,iTween.Hash("y",0.03,"time",1F,"easetype",iTween.EaseType.linear, "oncomplete", "onComplete", "oncompletetarget", gameObject));
		}
	}

    public void onComplete()
    {
        StarParticles.SetActive(true);
        iTween.MoveTo(gameObject, iTween.Hash("x", -7F, "time", 0.7F, "easetype", iTween.EaseType.linear));
        Scalpel.SetActive(true);
        iTween.MoveTo(Scalpel, iTween.Hash("x", 2.27F, "time", 0.7F, "easetype", iTween.EaseType.linear));
    }
}
