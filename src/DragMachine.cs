/*
 * Lets the player drag a machine over a series of wound marks, the children of Wound, shrinking
 * them one at a time while a progress bar fills. OnMouseDown records the grab offset and shows the
 * pointers and the bar. OnMouseDrag moves the machine and works on the child at index count.
 * OnMouseUp eases the machine back to its rest spot. When the last child is cleared, onComplete
 * brings in NextTool and sends the machine off screen, where DestroyObect removes it.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragMachine : MonoBehaviour
{
    private Vector3 screenPoint;
    private Vector3 offset;
    public GameObject Wound;
    public GameObject NextTool;
    public GameObject MachineCollider;
    public GameObject Pointers;
    public GameObject StarParticles;
    public GameObject Pbar;
    bool isDone;
    /// <summary>
    /// Index of the Wound child being worked on; Pointers is indexed the same way, so it needs at
    /// least as many children as Wound.
    /// </summary>
    int count;
    private void OnMouseDown()
    {
        if (!isDone)
        {
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
            gameObject.GetComponent<ScaleTo>().enabled = false;
            gameObject.GetComponent<AudioSource>().enabled = true;
            iTween.ScaleTo(gameObject, new Vector3(1f, 1f, 1f), 0.2f);

            Pointers.SetActive(true);
            Pbar.SetActive(true);
        }
    }

    private void OnMouseUp()
    {
        if (!isDone)
        {
            gameObject.GetComponent<AudioSource>().enabled = false;
            // This release animates back over 0.3 seconds instead of snapping into place.
            iTween.MoveTo(gameObject, new Vector3(0, -4.08f, 0), 0.3f);
            gameObject.GetComponent<ScaleTo>().enabled = true;
            Pointers.SetActive(false);
        }
    }

    private void OnMouseDrag()
    {
        if (isDone)
        {
            return;
        }
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = curPosition;

        // Only MachineCollider's bounds are tested, not the BoxCollider on this object.
        if (MachineCollider.GetComponent<BoxCollider>().bounds.Intersects(Wound.transform.GetChild(count).GetComponent<BoxCollider>().bounds))
        {
            // Each overlapping drag frame shrinks the mark by 0.01 and grows the bar by 0.012. A
            // mark at scale 1 needs about 80 frames to reach 0.2, which fills the bar to about
            // 0.96.
            if (Wound.transform.GetChild(count).transform.localScale.x > 0.2)
            {
                Wound.transform.GetChild(count).transform.localScale = new Vector3(Wound.transform.GetChild(count).transform.localScale.x - 0.01f, Wound.transform.GetChild(count).transform.localScale.y - 0.01f, 1);
                Pbar.transform.GetChild(0).transform.localScale = new Vector3(1, Pbar.transform.GetChild(0).transform.localScale.y + 0.012f, 1);
            }
            else if (count == Wound.transform.childCount - 1)
            {
                Wound.transform.GetChild(count).gameObject.SetActive(false);
                Pbar.transform.GetChild(0).transform.localScale = new Vector3(1, 0, 1);
                Pointers.transform.GetChild(count).gameObject.SetActive(false);
                Pbar.SetActive(false);
                isDone = true;
                onComplete();
            }
            else
            {
                // Any other child: hide it, empty the bar and move the pointer highlight on to the
                // next child.
                Wound.transform.GetChild(count).gameObject.SetActive(false);
                Pbar.transform.GetChild(0).transform.localScale = new Vector3(1, 0, 1);
                Pointers.transform.GetChild(count).gameObject.SetActive(false);
                count++;
                Pointers.transform.GetChild(count).gameObject.SetActive(true);
            }
        }
    }
    public void DestroyObect()
    {
        // Called by iTween when the slide to x -8 ends, taking the pointers, the wound marks and
        // the machine away together.
        Destroy(Pointers);
        Destroy(Wound);
        Destroy(gameObject);
    }

    void onComplete()
    {
        StarParticles.SetActive(false);
        StarParticles.SetActive(true);

        Destroy(Wound);
        NextTool.SetActive(true);
        gameObject.GetComponent<AudioSource>().enabled = false;
        iTween.MoveTo(NextTool, iTween.Hash("x", 0, "time", 1f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(gameObject, iTween.Hash("x", -8f, "time", 0.5f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "DestroyObect"));
    }
}
