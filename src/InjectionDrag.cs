/*
 * Lets the player drag a syringe onto a dot and plays the injection once. Pressing tilts and
 * enlarges the syringe and shows the dot. Releasing hides the dot and returns the syringe to its
 * rest spot. A drag that reaches the dot locks the syringe in place and animates two of its
 * children. When that animation ends, onComplete hides the syringe and shows the next button and
 * the particles.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class InjectionDrag : MonoBehaviour
{
    public GameObject StarParticles;
    public GameObject BalloonParticles;
    public GameObject NextButton;
    public GameObject InjectionDot;
    Vector3 screenPoint;
    Vector3 offset;
    /// <summary>
    /// Set on the dot hit; it stops OnMouseDown and the reset in OnMouseUp from running.
    /// </summary>
    bool IsDone;
    bool isDragging;
   
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
       

    }

    void OnMouseDown()
    {
        if(IsDone)
        {
            return;
        }
        iTween.ScaleTo(gameObject, iTween.Hash("x", 0.8f, "y", 0.8f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(gameObject, iTween.Hash("z", -128.6f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        // The dot is shown only while the syringe is held, so the target appears only during a
        // press.
        InjectionDot.SetActive(true);
        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
    }

    void OnMouseUp()
    {
        // Runs even after the hit, so a release during the one-second animation still hides the
        // dot.
        InjectionDot.SetActive(false);
        if (!IsDone)
        {
            iTween.ScaleTo(gameObject, iTween.Hash("x", 0.7f, "y", 0.7f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            iTween.RotateTo(gameObject, iTween.Hash("z", -101.9f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            gameObject.transform.position = new Vector3(0, -3.92f, 0);
        }
    }

    void OnMouseDrag()
    {
        if(isDragging)
        {
            return;
        }
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = curPosition;

        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(InjectionDot.GetComponent<BoxCollider>().bounds))
        {
            gameObject.GetComponent<AudioSource>().enabled = true;
            IsDone = true;
            isDragging = true;
            // Fixed injecting pose; isDragging keeps later drag frames from moving the syringe.
            gameObject.transform.position = new Vector3(-0.82f, -1.43f, 0);
            iTween.ScaleTo(gameObject, iTween.Hash("x", 0.7f, "y", 0.7f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            // Child 2 moves to local (0, 0.43) while child 1's y scale drops to 0.03, both over
            // one second; only the scale tween carries the callback.
            iTween.MoveTo(gameObject.transform.GetChild(2).gameObject, iTween.Hash("x", 0f, "y", 0.43, "time", 1f, "easetype", iTween.EaseType.linear, "islocal", true));
            iTween.ScaleTo(gameObject.transform.GetChild(1).gameObject, iTween.Hash("y", 0.03, "time", 1f, "easetype", iTween.EaseType.linear,  "oncomplete", "onComplete", "oncompletetarget", gameObject));
        }
    }

    public void onComplete()
    {
        gameObject.GetComponent<AudioSource>().enabled = false;

        StarParticles.SetActive(true);
        InjectionDot.SetActive(false);
        gameObject.SetActive(false);
        NextButton.SetActive(true);
        BalloonParticles.SetActive(true);
    }
}
