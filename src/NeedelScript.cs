/*
 * Drag-and-stitch loop for the needle, run once per stitch. A press shows the needle point and the
 * wound stitches, hides the cut and records the grab offset. Dragging onto the point's enabled box
 * turns the needle 90°, shifts the point for the next stitch and sweeps the needle left. After 0.2
 * s RotateObject spins it, and that spin's callback, onComplete, swaps the visible wound child and
 * counts the stitch. On the sixth stitch it hides the needle and brings in the bandage; otherwise
 * it resets the needle so the next press can start.
 */
using UnityEngine;
using EldeMex;

public class NeedelScript : MonoBehaviour 
{
    public GameObject StarParticles;
    public GameObject Bandage;
	public GameObject NeedelPoint;
	public GameObject WoundS;
	public GameObject Cut;
	private int WoundCount = 1;
	public int count;
	/// <summary>
	/// Index of the WoundS child that is currently shown; onComplete moves it forward by one.
	/// </summary>
	private int stitchcount;
	Vector3 ScreenPoint;
	Vector3 Offset;
	bool IsDone;
	bool isDragging;
	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	void OnMouseDown()
	{
		if(!IsDone)
		{
			NeedelPoint.SetActive(true);
			WoundS.SetActive(true);
			Cut.SetActive(false);
			IsDone = false;
			isDragging = false;
			iTween.ScaleTo(gameObject,iTween.Hash("x",0.8F,"y",0.8F,"time",0.2F,"easetype",iTween.EaseType.linear));
			ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,0));
			gameObject.GetComponent<ScaleTo>().enabled = false;
		}
	}

	void OnMouseUp()
	{
		if(!IsDone)
		{
			NeedelPoint.SetActive(false);
			iTween.ScaleTo(gameObject,iTween.Hash("x",0.8F,"y",0.8F,"time",0.2F,"easetype",iTween.EaseType.linear));
			iTween.RotateTo(gameObject,iTween.Hash("z",29.72F,"time",0.2F,"easetype",iTween.EaseType.linear));
			gameObject.transform.position = new Vector3(2.03F,-3.53F,0);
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
		if(gameObject.GetComponent<BoxCollider>().bounds.Intersects(NeedelPoint.GetComponent<BoxCollider>().bounds) && NeedelPoint.GetComponent<BoxCollider>().enabled == true)
		{
			gameObject.GetComponent<AudioSource>().enabled = true;
			gameObject.transform.localRotation = Quaternion.Euler(0,0,90);
			IsDone = true;
			isDragging = true;
			// The point moves before it is hidden, so the next press shows it lower. From (1, 0)
			// it goes to (1.05, -0.4), the needle is placed at (2.55, -0.1), and the sweep then
			// moves it to x -0.15.
			NeedelPoint.transform.position = new Vector3(NeedelPoint.transform.position.x + 0.05F
				,NeedelPoint.transform.position.y - 0.4F,0);
			NeedelPoint.SetActive(false);
			gameObject.transform.position = new Vector3(NeedelPoint.transform.position.x + 1.5F
				, NeedelPoint.transform.position.y + 0.3F,0);
			iTween.MoveTo(gameObject,iTween.Hash("x",gameObject.transform.position.x - 2.7F,"time",0.5F,"easetype",iTween.EaseType.linear));
			// The delay starts the spin partway through the 0.5 s sweep instead of after it.
			Invoke("RotateObject",0.2F);
		}
	}

	public void RotateObject()
	{
		iTween.RotateTo(gameObject,iTween.Hash("z",160F,"time",0.32F,"easetype",iTween.EaseType.linear
			,"islocal", true, "oncomplete", "onComplete", "oncompletetarget", gameObject));
	}

	public void onComplete()
	{
		gameObject.GetComponent<AudioSource>().enabled = false;
		// Hides the current stitch child and shows the next one. With both counters starting at
		// zero, WoundS needs children at indices 0 through 6.
		WoundS.transform.GetChild(stitchcount).gameObject.SetActive(false);
		stitchcount++;
		count++;
		WoundS.transform.GetChild(stitchcount).gameObject.SetActive(true);
        // count is public, so a value set in the Inspector changes how many stitches remain before
        // the bandage appears.
        if (count == 6)
        {
            StarParticles.SetActive(false);
            // Toggling off then on restarts the particles.
            StarParticles.SetActive(true);
            gameObject.SetActive(false);
			Bandage.SetActive(true);
			iTween.MoveTo(Bandage,iTween.Hash("x",2.40F,"time",0.7F,"easetype",iTween.EaseType.linear));
        }
		else
		{
        	iTween.ScaleTo(gameObject,iTween.Hash("x",1F,"y",1F,"time",0.2F,"easetype",iTween.EaseType.linear));
			iTween.RotateTo(gameObject,iTween.Hash("z",29.72F,"time",0.2F,"easetype",iTween.EaseType.linear));
			gameObject.transform.position = new Vector3(2.03F,-3.53F,0);
			// Clearing IsDone reopens press and release; the next OnMouseDown also clears
			// isDragging, which lets dragging resume.
			IsDone = false;
			gameObject.GetComponent<ScaleTo>().enabled = true;
		}
	}
}
