/*
 * Lets the player drag a bandage onto a target, which is the first child of Bandages. Pressing
 * shrinks and tilts the object, shows BandagePoint and disables its ScaleTo component; dragging
 * follows the cursor, and releasing early puts it back at its rest spot. The first overlap of its
 * box collider with the child's, while the child's collider is still enabled, locks input, plays
 * the audio and runs 2-second tweens. When they complete, onComplete hides this object and shows
 * the star, balloon and final-scene objects.
 */
using UnityEngine;

public class BandageScript : MonoBehaviour {
	
	public GameObject StarParticles;
	public GameObject BalloonParticles;
	public GameObject BandagePoint;
	public GameObject FinalScene;
	public GameObject Bandages;
	
	Vector3 ScreenPoint;
	/// <summary>
	/// Object position minus the cursor's world point at press time; adding it back while dragging
	/// keeps the grab point under the cursor instead of snapping the object's centre to it.
	/// </summary>
	Vector3 Offset;
	bool IsDone;
	/// <summary>
	/// Set when the bandage lands; while it is set OnMouseDrag returns at once, and only
	/// OnMouseDown clears it.
	/// </summary>
	bool isDragging;
	
    void Start()
    {
		Bandages.SetActive(true);
    }
    void Update()
    {
    }
    void  OnMouseDown()
    {
		if(!IsDone)
		{
			IsDone = false;
			isDragging = false;
	        BandagePoint.SetActive(true);
	        // A time of 0 applies the scale and rotation at once instead of animating them.
	        iTween.ScaleTo(gameObject, iTween.Hash("x", 0.7f, "y", 0.7f, "time", 0f, "easetype", iTween.EaseType.linear));
	        iTween.RotateTo(gameObject, iTween.Hash("z", -86f, "time", 0f, "easetype", iTween.EaseType.linear));
	        ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
	        Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			gameObject.GetComponent<ScaleTo>().enabled= false;
		}
    }
    void OnMouseUp()
    {
		if(!IsDone)
		{
			iTween.ScaleTo(gameObject, iTween.Hash("x", 0.8f, "y", 0.8f, "time", 0f, "easetype", iTween.EaseType.linear));
	        iTween.RotateTo(gameObject, iTween.Hash("z", 0f, "time", 0f, "easetype", iTween.EaseType.linear));
	        gameObject.transform.position = new Vector3(2.4f, -3.133f, 0f);
			gameObject.GetComponent<ScaleTo>().enabled= true;
		}
    }
    void  OnMouseDrag()
    {
		if(isDragging)
		{
			return;
		}
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + Offset;
        transform.position = curPosition;
        
        if (GetComponent<BoxCollider>().bounds.Intersects(Bandages.transform.GetChild(0).gameObject.GetComponent<BoxCollider>().bounds))
        {
			// The child's collider is switched off inside this block, so the block runs only on
			// the first overlap.
			if(Bandages.transform.GetChild(0).gameObject.GetComponent<BoxCollider>().enabled)
			{
				gameObject.GetComponent<AudioSource>().enabled =  true;
				IsDone = true;
				isDragging = true;
				Bandages.transform.GetChild(0).gameObject.GetComponent<BoxCollider>().enabled = false;
				BandagePoint.SetActive(false);
	            gameObject.transform.position = new Vector3(-0.89f, 0.4f, 0f);
	            // When the move ends, iTween sends "onComplete" to this object, which runs
	            // onComplete below.
	            iTween.MoveTo(gameObject, iTween.Hash("x", -0.61f, "y", -2.88f, "time", 2f, "easetype", iTween.EaseType.linear, "islocal", true, "oncomplete", "onComplete", "oncompletetarget", gameObject));
	            iTween.ScaleTo(Bandages.transform.GetChild(0).gameObject, iTween.Hash("x", 1f, "time", 2f, "easetype", iTween.EaseType.linear));
			}
        }
    }
	
	
	public void onComplete()
	{
		gameObject.GetComponent<AudioSource>().enabled =  false;
		IsDone= false;
		gameObject.GetComponent<AudioSource>().enabled =  false;
		StarParticles.SetActive(true);
		gameObject.SetActive(false);
		FinalScene.SetActive(true);
		BalloonParticles.SetActive(true);
	}
	
	public void OnComplete()
	{
	}
}
