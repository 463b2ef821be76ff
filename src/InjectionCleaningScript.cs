/*
 * Drives a drag tool that treats the children of Wounds one at a time, with count indexing the
 * current wound. Pressing points InjectionPointer at that wound and sets the held pose. A drag
 * that meets the wound's collider locks the drag, parks the tool beside the wound and runs three
 * two-second tweens. The last tween calls onComplete, which either resets the tool for the next
 * wound or, after the final wound, hides the tool and slides Lazer in.
 */
using UnityEngine;

public class InjectionCleaningScript : MonoBehaviour
{
    public GameObject StarParticles;
    public GameObject InjectionPointer;
    public GameObject Lazer;
    public GameObject Wounds;
    bool IsDone;
    bool isDragging;
    int count;
    Vector3 ScreenPoint;
    Vector3 Offset;

    void OnMouseDown()
    {
        if (!IsDone)
        {
            // count must stay below the number of children in Wounds; onComplete only increments
            // it while a further child exists.
            InjectionPointer.transform.position = Wounds.transform.GetChild(count).transform.position;
            InjectionPointer.SetActive(true);

            isDragging = false;
            gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            gameObject.transform.localRotation = Quaternion.Euler(0, 0, -128.6f);
            ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
        }
        // This runs even while IsDone is set, so a press during a treatment still stops the idle
        // ScaleTo pulse.
        gameObject.GetComponent<ScaleTo>().enabled = false;
    }


    void OnMouseUp()
    {
        // IsDone stays true while a treatment tween runs, so a release leaves the tool parked at
        // the wound.
        if (!IsDone)
        {
            InjectionPointer.SetActive(false);

            gameObject.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            gameObject.transform.localRotation = Quaternion.Euler(0, 0, -101.9f);
            gameObject.transform.position = new Vector3(2.23f, -3.27f, 0f);
            gameObject.GetComponent<ScaleTo>().enabled = true;
        }
    }


    void OnMouseDrag()
    {
        if (isDragging)
            return;
      



        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);

        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + Offset;
        transform.position = curPosition;



        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(Wounds.transform.GetChild(count).GetComponent<BoxCollider>().bounds))
        {
            IsDone = true;
            // Setting isDragging makes later drag frames return at once, so the hit and its tweens
            // fire once per wound.
            isDragging = true;   
            InjectionPointer.SetActive(false);
                GetComponent<AudioSource>().enabled = true;
            // Parks the tool 0.6 right of and 0.5 below the wound's centre.
            gameObject.transform.position = new Vector3(Wounds.transform.GetChild(count).transform.position.x + 0.6f, Wounds.transform.GetChild(count).transform.position.y - 0.5f, 0f);
            iTween.ScaleTo(Wounds.transform.GetChild(count).gameObject, iTween.Hash("x", 0f, "y", 0f, "time", 2f, "easetype", iTween.EaseType.linear));
            iTween.MoveTo(gameObject.transform.GetChild(2).gameObject, iTween.Hash("x", 0f, "y", 1.15f, "time", 2f, "easetype", iTween.EaseType.linear, "islocal", true));
            // Only this tween names onComplete, so the per-wound step advances once, when its two
            // seconds end.
            iTween.ScaleTo(gameObject.transform.GetChild(1).gameObject, iTween.Hash("y", -0.84f,  "time", 2f, "easetype", iTween.EaseType.linear, "oncomplete", "onComplete", "oncompletetarget", gameObject));                

            
        }

    }


    public void onComplete()
    {
        GetComponent<AudioSource>().enabled = false;
        // With three wounds, counts 0 and 1 reset the tool for the next wound and count 2 takes
        // the finishing branch.
        if (count < Wounds.transform.childCount - 1)
        {
            InjectionPointer.SetActive(false);


            // Zero-time tweens snap children 2 and 1 back to their starting local y and scale
            // before the next wound.
            iTween.MoveTo(gameObject.transform.GetChild(2).gameObject, iTween.Hash("x", 0f, "y", 0.41f, "time", 0f, "easetype", iTween.EaseType.linear, "islocal", true));
            iTween.ScaleTo(gameObject.transform.GetChild(1).gameObject, iTween.Hash("y", 0f, "time", 0f, "easetype", iTween.EaseType.linear));

            gameObject.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            gameObject.transform.localRotation = Quaternion.Euler(0, 0, -101.9f);
            gameObject.transform.position = new Vector3(2.23f, -3.27f, 0f);
            gameObject.GetComponent<ScaleTo>().enabled = true;
            // isDragging stays true here; the next press clears it.
            IsDone = false;
            count++;
        }
        else
        {

            GetComponent<AudioSource>().enabled = false;
            StarParticles.SetActive(true);
            gameObject.SetActive(false);
            Lazer.SetActive(true);
            iTween.MoveTo(Lazer, iTween.Hash("x", 2.61f, "time", 0.7f, "easetype", iTween.EaseType.linear));
        }
    }
}
