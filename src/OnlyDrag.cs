/*
 * Makes the object draggable by mouse, keeping the grab offset taken at the press. It plays
 * Pressing and scales the object to 1.2 while held, then back to 1 on release.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(AudioSource))]
public class OnlyDrag : MonoBehaviour {

    

    private Vector3 screenPoint;
    private Vector3 offset;
	public AudioClip Pressing;
	
	// Use this for initialization
	void Start () {
		// RequireComponent normally adds the AudioSource already; this check still guards the
		// lines below that assign the clip and turn off autoplay.
		if(gameObject.GetComponent<AudioSource>() == null)
        {
			gameObject.AddComponent<AudioSource>();
        }
		
		gameObject.GetComponent<AudioSource>().playOnAwake =false;
		gameObject.GetComponent<AudioSource>().clip = Pressing;
	}
	
    void  OnMouseDown(){
		
		gameObject.GetComponent<AudioSource>().Play();
		screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,0));
		// The two-argument Vector3 leaves the z scale at 0.
		gameObject.transform.localScale = new Vector3(1.2f,1.2f);
	}
	
	void OnMouseUp()
	{
        // Resumes any paused iTween ScaleTo on this object.
        iTween.Resume(gameObject,"ScaleTo");
		gameObject.transform.localScale = new Vector3(1f,1f);
	}
    void  OnMouseDrag(){
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x,Input.mousePosition.y,0);
        Vector3 curPosition    = Camera.main.ScreenToWorldPoint(curScreenPoint)+offset;
        transform.position     = curPosition;
    }
}
