/*
 * Runs a cleaning step in which the player drags a cleaner onto four dirt patches, d5 to d8, one
 * after another. Only a patch whose BoxCollider is enabled reacts: Start enables d5, and each
 * finish callback disables and hides the current patch and enables the next one. A hit locks
 * dragging, parks the cleaner and shrinks the patch to zero over three seconds. iTween then calls
 * the matching callback on this object, which unlocks and resets the cleaner. After d8,
 * onCompleteLast hides the cleaner and brings in OldBonePlucker.
 */
using UnityEngine;

public class CleanerScript : MonoBehaviour
{
    public GameObject StarParticles;
    public GameObject DirtPointer;
    public GameObject OldBonePlucker;
    public GameObject Pbar;
    public GameObject d5;
    public GameObject d6;
    public GameObject d7;
    public GameObject d8;
    Vector3 ScreenPoint;
    Vector3 Offset;
    /// <summary>
    /// Set while a patch is shrinking; OnMouseDown and OnMouseUp do nothing until a callback clears
    /// it.
    /// </summary>
    bool IsDone;
    /// <summary>
    /// Set together with IsDone so that OnMouseDrag returns at once while a patch shrinks.
    /// </summary>
    bool isDragging;
    // Start is called before the first frame update
    void Start()
    {
        d5.GetComponent<BoxCollider>().enabled = true;
        // Empties the progress bar by zeroing the y scale of its first child.
        Pbar.transform.GetChild(0).transform.localScale = new Vector3(1, 0, 1);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnMouseDown()
    {
        if (!IsDone)
        {
            // The dirt hint is shown only while the cleaner is held.
            DirtPointer.SetActive(true);
            iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
        }
    }

    private void OnMouseUp()
    {
        if (!IsDone)
        {
            DirtPointer.SetActive(false);
            iTween.ScaleTo(gameObject, iTween.Hash("x",0.9f, "y", 0.9f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            // Home spot; each of the first three finish callbacks also returns the cleaner here.
            gameObject.transform.position = new Vector3(2.22f, -7.87f, 0);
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

        // The four patch checks run in order d5, d6, d7, d8 in one call; the enabled flag on each
        // collider is what limits a hit to the current patch.
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(d5.GetComponent<BoxCollider>().bounds) && d5.GetComponent<BoxCollider>().enabled)
        {
            gameObject.GetComponent<AudioSource>().enabled = true;
            IsDone = true;
            isDragging = true;
            // Parks the cleaner at a spot fixed for d5 and keeps it there for the three-second
            // shrink, because dragging is locked.
            gameObject.transform.position = new Vector3(4.06f, -2.42f, 0);
            DirtPointer.SetActive(false);
            // oncompletetarget makes iTween call onComplete on the cleaner, not on d5, when the
            // three-second shrink ends.
            iTween.ScaleTo(d5, iTween.Hash("x", 0f, "y", 0f, "time", 3f, "easetype", iTween.EaseType.linear, "oncomplete", "onComplete", "oncompletetarget", gameObject));
        }
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(d6.GetComponent<BoxCollider>().bounds) && d6.GetComponent<BoxCollider>().enabled)
        {
            gameObject.GetComponent<AudioSource>().enabled = true;
            IsDone = true;
            isDragging = true;
            gameObject.transform.position = new Vector3(3.82f, -4.79f, 0);
            DirtPointer.SetActive(false);
            // Same steps as for d5, but the shrink finishes with onComplete1, which hands over to
            // d7.
            iTween.ScaleTo(d6, iTween.Hash("x", 0f, "y", 0f, "time", 3f, "easetype", iTween.EaseType.linear, "oncomplete", "onComplete1", "oncompletetarget", gameObject));
        }
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(d7.GetComponent<BoxCollider>().bounds) && d7.GetComponent<BoxCollider>().enabled)
        {
            gameObject.GetComponent<AudioSource>().enabled = true;
            IsDone = true;
            isDragging = true;
            gameObject.transform.position = new Vector3(4.52f, -7.24f, 0);
            DirtPointer.SetActive(false);
            // Finishes with onComplete2, which hands over to d8.
            iTween.ScaleTo(d7, iTween.Hash("x", 0f, "y", 0f, "time", 3f, "easetype", iTween.EaseType.linear, "oncomplete", "onComplete2", "oncompletetarget", gameObject));
        }
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(d8.GetComponent<BoxCollider>().bounds) && d8.GetComponent<BoxCollider>().enabled)
        {
            gameObject.GetComponent<AudioSource>().enabled = true;
            IsDone = true;
            isDragging = true;
            gameObject.transform.position = new Vector3(2.3f, -6.39f, 0);
            DirtPointer.SetActive(false);
            // Last patch: onCompleteLast ends the step and enables no further collider.
            iTween.ScaleTo(d8, iTween.Hash("x", 0f, "y", 0f, "time", 3f, "easetype", iTween.EaseType.linear,"oncomplete", "onCompleteLast", "oncompletetarget", gameObject));
        }
    }
    /// <summary>
    /// Finish for d5: clears both flags so the cleaner can be picked up again, moves the hint to
    /// the next patch, and swaps the enabled collider from d5 to d6.
    /// </summary>
    public void onComplete()
    {
        gameObject.GetComponent<AudioSource>().enabled = false;
        IsDone = false;
        isDragging = false;
        DirtPointer.transform.position = new Vector3(1.26f, -0.27f, 0);
        // Disabling the collider as well as hiding d5 keeps the d5 check in OnMouseDrag from
        // firing again.
        d5.GetComponent<BoxCollider>().enabled = false;
        d5.SetActive(false);
        d6.GetComponent<BoxCollider>().enabled = true;
        iTween.ScaleTo(gameObject, iTween.Hash("x", 0.9f, "y", 0.9f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        gameObject.transform.position = new Vector3(2.22f, -7.87f, 0);
    }
    public void onComplete1()
    {
        gameObject.GetComponent<AudioSource>().enabled = false;
        IsDone = false;
        isDragging = false;
        DirtPointer.transform.position = new Vector3(1.6956f, -3.1645f, 0);
        d6.GetComponent<BoxCollider>().enabled = false;
        d6.SetActive(false);
        d7.GetComponent<BoxCollider>().enabled = true;
        iTween.ScaleTo(gameObject, iTween.Hash("x", 0.9f, "y", 0.9f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        gameObject.transform.position = new Vector3(2.22f, -7.87f, 0);
    }
    /// <summary>
    /// Finish for d7: the same steps as onComplete, except that the flags are cleared last.
    /// </summary>
    public void onComplete2()
    {
        gameObject.GetComponent<AudioSource>().enabled = false;
        DirtPointer.transform.position = new Vector3(-0.6377f, -2.4258f, 0);
        d7.GetComponent<BoxCollider>().enabled = false;
        d7.SetActive(false);
        d8.GetComponent<BoxCollider>().enabled = true;
        iTween.ScaleTo(gameObject, iTween.Hash("x", 0.9f, "y", 0.9f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        gameObject.transform.position = new Vector3(2.22f, -7.87f, 0);
        IsDone = false;
        isDragging = false;
    }
    /// <summary>
    /// Finish for d8: hides the cleaner for good, shows the stars, and switches the finished patch
    /// off like the earlier ones.
    /// </summary>
    public void onCompleteLast()
    {
        gameObject.GetComponent<AudioSource>().enabled = false;
        gameObject.SetActive(false);
        StarParticles.SetActive(true);
        gameObject.SetActive(false);
        d8.GetComponent<BoxCollider>().enabled = false;
        d8.SetActive(false);
        OldBonePlucker.SetActive(true);
        // Slides OldBonePlucker to x 0.18 over 0.7 seconds from wherever it was placed.
        iTween.MoveTo(OldBonePlucker,iTween.Hash("x",0.18f,"time",0.7f,"easetype",iTween.EaseType.linear));
    }
}
