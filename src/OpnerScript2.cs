/*
 * Drag step for the second opener, using the same press, drag and release pattern as the first. On
 * overlap with its pointer it locks in, snaps upright at scale 0.8 and shows the bone opening. It
 * then moves Point1 and itself apart over 1 s. onComplete is called directly rather than as a
 * tween callback, and it schedules OnZoom 1 s later, which shows the next button and balloons as
 * the spread ends.
 */
using UnityEngine;

public class OpnerScript2 : MonoBehaviour 
{
	public GameObject OpnerPointer2;
	public GameObject tk2dCam;
	public GameObject BoneOpening;
	public GameObject Point1;
	public GameObject WoundAfterCut;
	public GameObject nextButton;
	public GameObject baloons;
	private int Zoom = 1;
	private Vector3 ScreenPoint;
	private Vector3 Offset;
	private bool IsDone;
	private bool isDragging;
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	public void OnZoom()
	{
		nextButton.SetActive(true);
        baloons.SetActive(true);
    }

	void OnMouseDown()
	{
		if(!IsDone)
		{
			OpnerPointer2.SetActive(true);
			iTween.ScaleTo(gameObject,iTween.Hash("x",1F,"y",1F,"time",0.1F,"easetype",iTween.EaseType.linear));
			iTween.RotateTo(gameObject,iTween.Hash("z",25F,"time",0.1F,"easetype",iTween.EaseType.linear));
			ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,0));
			gameObject.GetComponent<ScaleTo>().enabled = false;
		}
	}

	void OnMouseUp()
	{
		if(!IsDone)
		{
			OpnerPointer2.SetActive(false);
			iTween.ScaleTo(gameObject,iTween.Hash("x",0.8F,"y",0.8F,"time",0.1F,"easetype",iTween.EaseType.linear));
			iTween.RotateTo(gameObject,iTween.Hash("z",59.8F,"time",0.1F,"easetype",iTween.EaseType.linear));
			// The two-argument constructor leaves z at 0.
			gameObject.transform.position = new Vector3(2.28F,-3.12F);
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
		// Only the overlap is tested; the pointer collider's enabled flag is not checked.
		if(gameObject.GetComponent<BoxCollider>().bounds.Intersects(OpnerPointer2.GetComponent<BoxCollider>().bounds))
		{
			OpnerPointer2.SetActive(false);
			gameObject.GetComponent<AudioSource>().enabled = true;
			IsDone = true;
			isDragging = true;
			gameObject.transform.position = new Vector3(-1.37F,-1.47F,0);
			iTween.RotateTo(gameObject,iTween.Hash("z",0F,"time",0F,"easetype",iTween.EaseType.linear));
			// Scale is set directly, not tweened, so the tool is at 0.8 before the moves start.
			gameObject.transform.localScale = new Vector3(0.8F, 0.8F, 0.8F);
			BoneOpening.SetActive(true);
			iTween.MoveTo(Point1,iTween.Hash("x",0.87F,"y",-1.34F, "time",1F,"easetype",iTween.EaseType.linear));
			// Both moves take 1 s: Point1 heads to x 0.87 and the tool to x -1.98, which opens the
			// gap between them.
			iTween.MoveTo(gameObject,iTween.Hash("x",-1.98F,"y",-1.50F,"time",1F,"easetype", iTween.EaseType.linear));
			IsDone = true;
			onComplete();
		}
	}

	public void onComplete()
	{
		// The 1 s delay matches the 1 s moves started in OnMouseDrag, so the buttons appear once
		// the spread finishes.
		Invoke("OnZoom", 1f);
	}
}
