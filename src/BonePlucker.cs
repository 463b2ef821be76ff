/*
 * Lets the player drag a plucker between a marker and a tray to swap three bones. Whether the
 * plucker's child 0 is shown decides which of the two targets counts next. OnMouseDown slides the
 * tray in and records the grab offset, OnMouseDrag moves the plucker and runs the swap checks, and
 * OnMouseUp sends the tray away and snaps the plucker back to its rest spot. The checks share
 * count, which indexes the children of the plucker, Tray and NewBones. When count reaches 3,
 * onComplete ends the step and removes this component.
 */
using UnityEngine;

public class BonePlucker : MonoBehaviour
{
    Vector3 ScreenPoint;
    Vector3 Offset;
    public GameObject Pointer;
    public GameObject OutLine;
    public GameObject Tray;
    public GameObject NewBones;
    public GameObject Next;
    public GameObject Baloons;
    public GameObject StarParticles;
    /// <summary>
    /// Bones placed so far, 0 to 3; plucker child count+1, Tray child count and NewBones child
    /// count are the ones in play at each swap.
    /// </summary>
    int count;
    bool IsDone;
    bool isDragging;
    private void OnMouseDown()
    {
        if (!IsDone)
        {
            isDragging = false;
            OutLine.SetActive(true);
            ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            // Offset between the plucker and the cursor's world point; OnMouseDrag adds it back so
            // the plucker does not jump onto the cursor.
            Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
            gameObject.GetComponent<ScaleTo>().enabled = false;
            iTween.MoveTo(Tray, iTween.Hash("x", -1.74f, "time", 0.7f, "easetype", iTween.EaseType.linear));
            iTween.RotateTo(gameObject, iTween.Hash("z", 0f, "time", 0.1f, "easetype", iTween.EaseType.linear));
        }
    }

    private void OnMouseUp()
    {
        if (!IsDone)
        {
            // While a bone is carried, the marker stays so the next press can still place it.
            if (gameObject.transform.GetChild(0).gameObject.activeSelf)
                Pointer.SetActive(false);
            iTween.MoveTo(Tray, iTween.Hash("x", -6f, "time", 0.7f, "easetype", iTween.EaseType.linear));
            iTween.RotateTo(gameObject, iTween.Hash("z", 0f, "time", 0.1f, "easetype", iTween.EaseType.linear));
            // Snaps back at once without animating; child 0 and count are left as they were, so
            // the next press carries on from the same swap.
            gameObject.transform.position = new Vector3(0.18f, -4.34f);
            gameObject.GetComponent<ScaleTo>().enabled = true; 
        }
    }
    void OnMouseDrag()
    {
        if (isDragging)
        {
            return;
        }
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + Offset;
        transform.position = curPosition;

        // Pick-up at the marker, only while child 0 is hidden. Trace from count 0: child 0 shows,
        // child 1 hides, NewBones child 0 shows, and count becomes 1.
        if (gameObject.transform.GetChild(5).GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds) && !gameObject.transform.GetChild(0).gameObject.activeSelf)
        {
            gameObject.transform.GetChild(0).gameObject.SetActive(true);
            gameObject.transform.GetChild(count+1).gameObject.SetActive(false);
            Pointer.SetActive(false);
            NewBones.transform.GetChild(count).gameObject.SetActive(true);
            count++;
            // Third placement: isDragging makes later drags return early, and IsDone makes the
            // press and release handlers do nothing.
            if(count == 3)
            {
                Pointer.SetActive(false);
                isDragging = true;
                IsDone = true;
                onComplete();
            }
        }

        // Drop at the tray, only while child 0 is shown. With count 1, Tray child 1 hides, Pointer
        // moves onto NewBones child 1 and plucker child 2 shows, ready for the next marker hit.
        if (gameObject.transform.GetChild(4).GetComponent<BoxCollider>().bounds.Intersects(Tray.GetComponent<BoxCollider>().bounds) && gameObject.transform.GetChild(0).gameObject.activeSelf)
        {
            Tray.transform.GetChild(count).gameObject.SetActive(false);
            Pointer.transform.position = NewBones.transform.GetChild(count).transform.position;
            Pointer.SetActive(true);
            gameObject.transform.GetChild(0).gameObject.SetActive(false);
            gameObject.transform.GetChild(count+1).gameObject.SetActive(true);
        }
    }

    public void onComplete()
    {
        // Turning it off and then on restarts the particle effect even if it was already active.
        StarParticles.SetActive(false);
        StarParticles.SetActive(true);

        iTween.MoveTo(Tray, iTween.Hash("x", -8f, "time", 0.7f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(gameObject, iTween.Hash("x", -8f, "time", 0.7f, "easetype", iTween.EaseType.linear));
        Next.SetActive(true);
        Baloons.SetActive(true);
        // Removing this component ends all mouse handling by this script for the plucker.
        Destroy(gameObject.GetComponent<BonePlucker>());
    }
}
