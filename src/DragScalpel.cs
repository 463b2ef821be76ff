/*
 * Lets the player drag the scalpel onto a pointer marker and then plays the incision. A press
 * tilts and shrinks the tool, shows the pointer at the cut's position and stores the grab offset.
 * Dragging follows the mouse until the ScalCollider bounds touch the pointer's bounds. On contact
 * the tool snaps beside the pointer and slides down while the cut sprite grows over the same 1.5
 * s; onComplete then shows stars, brings in the retractor and removes the scalpel once the
 * retractor arrives. Releasing before contact sends the tool back to its rest spot.
 */
using UnityEngine;
using EldeMex;

[RequireComponent(typeof(BoxCollider))]
public class DragScalpel : MonoBehaviour
{

	Vector3 screenPoint;
	/// <summary>
	/// World-space gap between the object and the cursor at press time, added back on each drag
	/// frame so the tool keeps its grip point instead of jumping to the cursor.
	/// </summary>
	Vector3 offset;

	public GameObject ScalCollider;
	public GameObject Pointer;
	public GameObject Cut;
	public GameObject Retracter;
	public GameObject StarParticle;

	/// <summary>
	/// Set on contact and never cleared, so later presses do nothing.
	/// </summary>
	private bool isCollide;
	/// <summary>
	/// Set together with isCollide on contact; it stops both further drag movement and the release
	/// reset while the cut animation plays.
	/// </summary>
	private bool IsDrag;
	private int count;


	void OnMouseDown()           //steps will start when mouse is holded
	{
		if (!isCollide) {
			IsDrag = false;
			screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
			offset = gameObject.transform.position
			- Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0));
			gameObject.GetComponent<ScaleTo> ().enabled = false;
			Pointer.transform.position = Cut.transform.position;
			iTween.RotateTo (gameObject, new Vector3 (0, 0, 22F), 0.2f);
			iTween.ScaleTo (gameObject, new Vector3 (0.7F, 0.7F, 0.8F), 0.2f);
			Pointer.SetActive (true);
		}
	}

	void OnMouseUp()
	{
		if (!IsDrag) {
			iTween.RotateTo (gameObject, new Vector3 (0, 0, 4.6F), 0.2f);
			iTween.ScaleTo (gameObject, new Vector3 (0.5F, 0.5F, 0.8F), 0.2f);
			gameObject.GetComponent<ScaleTo> ().enabled = true;
			iTween.MoveTo (gameObject, new Vector3 (2.23F, -3.1F, 0), 0.2f);
			Pointer.SetActive (false);
		}
	}

	void OnMouseDrag()          // this will do when object is still dragging
	{
		if (!IsDrag) {
			Vector3 curScreenPoint = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0);
			Vector3 curPosition = Camera.main.ScreenToWorldPoint (curScreenPoint) + offset;
			transform.position = curPosition;
			// The overlap test uses the separate ScalCollider object's box, not this object's own
			// collider.
			if (ScalCollider.GetComponent<BoxCollider> ().bounds.Intersects (Pointer.GetComponent<BoxCollider> ().bounds)) {
				IsDrag = true;
				isCollide = true;
				Pointer.SetActive (false);
				gameObject.GetComponent<AudioSource> ().enabled = true;
				// Placed relative to the pointer: with the pointer at (0, 0) the scalpel lands at
				// (0.943, -1.35), then the move below takes it to (1.223, -3.87).
				gameObject.transform.position = new Vector3 (Pointer.transform.position.x + 0.943F, Pointer.transform.position.y - 1.35F, 0);
				iTween.MoveTo (gameObject, iTween.Hash ("x", gameObject.transform.position.x + 0.28F, "y", (gameObject.transform.position.y - 2.52F)
					, "time", 1.5F, "easetype", iTween.EaseType.linear));
				// The completion callback hangs on the cut's scale tween; both tweens last 1.5 s,
				// so onComplete runs as the slide ends.
				iTween.ScaleTo (Cut, iTween.Hash ("x", 1F, "y", 1F, "time", 1.5F, "easetype", iTween.EaseType.linear,
					"oncompletetarget", gameObject, "oncomplete", "onComplete"));
			}
		}
	}

	public void DestroyObect(){
		Destroy (gameObject);
	}

	void onComplete(){
		gameObject.GetComponent<AudioSource> ().enabled = false;
        // Turning the particles off before turning them on restarts them even if they were already
        // active.
        StarParticle.SetActive(false);
        StarParticle.SetActive(true);
        Retracter.SetActive(true);
		iTween.MoveTo (gameObject, iTween.Hash ("x", -8F, "time", 0.5F, "easetype", iTween.EaseType.linear));
		// DestroyObect is called from the retractor's move, so the scalpel is removed only after
		// both 0.5 s moves finish.
		iTween.MoveTo (Retracter, iTween.Hash ("x", 2.41F, "time", 0.5F, "easetype", iTween.EaseType.linear, "oncompletetarget",
			gameObject, "oncomplete", "DestroyObect"));
	}
}
