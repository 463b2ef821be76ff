/*
 * Lets the player drag a tool over a wound sprite. On each drag frame in which the tool's first
 * child overlaps the wound, the wound's alpha drops by 0.01, the bar's first child grows by 0.01
 * on y, and the child's alpha rises by 0.01. When the wound alpha reaches 0, the wound is hidden,
 * NextTool slides in to x 2.56, and this tool slides to x -8 and is destroyed. Releasing the tool
 * before then sends it back to its rest pose. After completion, isDone makes all three mouse
 * handlers return early.
 */
using UnityEngine;
[RequireComponent (typeof(BoxCollider))]
public class DragBloodCleaner : MonoBehaviour {
    Vector3 screenPoint;
    /// <summary>
    /// World-space gap between the object and the cursor at press time. The drag adds it back so
    /// the object keeps its grip point instead of jumping to the cursor.
    /// </summary>
    Vector3 offset;

    public GameObject NextTool;
    public GameObject Wound;
    public GameObject Pointer;
    public GameObject DustBar;
    public GameObject StarParticles;

    private bool isDone;

    void OnMouseDown()
    {
        if (isDone)
        {
            return;
        }

        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);

        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
        // ScaleTo stays off while the tool is held and is turned back on in OnMouseUp.
        gameObject.GetComponent<ScaleTo>().enabled = false;
        iTween.ScaleTo(gameObject, iTween.Hash("x", 1.0f, "y", 1.0f, "time", 0.3f));
        iTween.RotateTo(gameObject, iTween.Hash("z",0f,"time", 0.3f));
        Pointer.SetActive(true);
        DustBar.SetActive(true);
    }
    void OnMouseUp()
    {
        if (!isDone)
        {
            // This runs only while the task is unfinished. Once isDone is set, the tool is already
            // tweening to x -8, and this return move would act on the same object.
            iTween.MoveTo(gameObject, new Vector3(2.45f, -3.09f, 0),0.2f);
            iTween.RotateTo(gameObject, iTween.Hash("z", -12.29f, "time", 0.3f));
           gameObject.GetComponent<ScaleTo>().enabled = true;
           gameObject.GetComponent<AudioSource>().enabled = false;
           Pointer.SetActive(false);
        }
    }

    void OnMouseDrag()
    {
        if (isDone)
        {
            return;
        }

        Vector3 cursorPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);

        Vector3 cursorPosition = Camera.main.ScreenToWorldPoint(cursorPoint) + offset;
        transform.position = cursorPosition;

        // The test uses the collider on child 0, not the tool's own required BoxCollider. It stops
        // matching once the wound is deactivated.
        if (gameObject.transform.GetChild(0).GetComponent<BoxCollider>().bounds.Intersects(Wound.GetComponent<BoxCollider>().bounds) && Wound.activeSelf)
        {
            gameObject.GetComponent<AudioSource>().enabled = true;
            Pointer.SetActive(false);
            if (Wound.GetComponent<tk2dSprite>().color.a > 0)
            {
                // Starting from alpha 1, it takes about 100 overlapping drag frames to reach 0. By
                // then the bar child has grown by about 1.0 on y.
                Wound.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, Wound.GetComponent<tk2dSprite>().color.a - 0.01f);
                DustBar.transform.GetChild(0).transform.localScale = new Vector3(1, DustBar.transform.GetChild(0).transform.localScale.y + 0.01f, 1);
                gameObject.transform.GetChild(0).GetComponent<tk2dSprite>().color = new Color(1, 1, 1, gameObject.transform.GetChild(0).GetComponent<tk2dSprite>().color.a + 0.01f);
            }
            else
            {
				// Turning the particles off and then on restarts them even if they were already
				// active.
				StarParticles.SetActive(false);
				StarParticles.SetActive(true);
            	DustBar.SetActive(false);
                gameObject.GetComponent<AudioSource>().enabled = false;
                // Set before the exit tweens start, so later press, drag and release events do
                // nothing.
                isDone = true;
                Wound.SetActive(false);
                gameObject.transform.GetChild(0).GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 1);
                NextTool.SetActive(true);
                iTween.MoveTo(NextTool, iTween.Hash("x", 2.56f, "time", 1, "easetype", iTween.EaseType.linear));
                // When this one-second slide ends, iTween calls onComplete on this object, which
                // destroys it.
                iTween.MoveTo(gameObject, iTween.Hash("x", -8f, "time", 1, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "onComplete"));
            }
        }
        else
        {
            // The sound plays only on frames that overlap the active wound.
            gameObject.GetComponent<AudioSource>().enabled = false;
        }
    }

    void onComplete()
    {
        Destroy(gameObject);
    }
}
