/*
 * Drives a draggable X-ray tool: it slides in, pulses while idle, grows and follows the pointer
 * while held, and snaps back if released elsewhere. Dropping it onto XrayPoint swaps it for
 * XrayMachine, then timed Invokes chain OnComplete and onComplete2 to stop the sound, shrink the
 * machine, slide it away and bring NextTool in.
 */
using UnityEngine;

public class XrayScript : MonoBehaviour {

    public GameObject StarParticles;
    public GameObject XrayMachine;
    public GameObject NextTool;
    public GameObject XrayPoint;
    bool IsDone;

    private bool isDragging;
    private Vector3 ScreenPoint;
    private Vector3 Offset;

    // Use this for initialization
    void Start () {
        iTween.MoveTo(this.gameObject, iTween.Hash(
                "x", 2.37f,
                "time", 0.7f,
                "easetype", iTween.EaseType.linear
                ));
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// The ScaleTo pulse is disabled here, because otherwise it would keep changing the scale that
    /// the iTween grow is setting.
    /// </summary>
    void OnMouseDown()
    {
        XrayPoint.SetActive(true);
        iTween.ScaleTo(this.gameObject, iTween.Hash(
                    "x", 1f,
                    "y", 1f,
                    "time", 0.5f,
                    "easetype", iTween.EaseType.linear
                    ));
        ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        // Offset keeps the grab point under the pointer, so the tool does not jump to centre on
        // the pointer during the drag.
        Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
        this.gameObject.GetComponent<ScaleTo>().enabled = false;
    }

    void OnMouseUp()
    {

        if (!IsDone)
        {
            XrayPoint.SetActive(false);
            iTween.ScaleTo(this.gameObject, iTween.Hash(
                    "x", 0.8f,
                    "y", 0.8f,
                    "time", 0.5f,
                    "easetype", iTween.EaseType.linear
                    ));
            // Returns the tool to its rest spot, whose x matches the Start tween target, and the
            // pulse restarts.
            this.gameObject.transform.position = new Vector3(2.37f, -3.15f);
            this.gameObject.GetComponent<ScaleTo>().enabled = true;
        }
    }

    void OnMouseDrag()
    {
        if (isDragging) return;

        Vector3 NewScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 NewPosition = Camera.main.ScreenToWorldPoint(NewScreenPoint) + Offset;
        transform.position = NewPosition;

        // A successful drop needs the two box bounds to overlap and XrayPoint's collider to be
        // enabled.
        if (this.gameObject.GetComponent<BoxCollider>().bounds.Intersects(XrayPoint.GetComponent<BoxCollider>().bounds)
            && XrayPoint.GetComponent<BoxCollider>().enabled)
        {
            this.gameObject.SetActive(false);
            XrayMachine.SetActive(true);
            XrayPoint.SetActive(true);
            iTween.ScaleTo(XrayMachine, iTween.Hash(
                    "x", 1f,
                    "y", 1f,
                    "time", 0.5f,
                    "easetype", iTween.EaseType.linear
                    ));
            // The machine stays up for three seconds before OnComplete runs; Invoke finds methods
            // by their exact, case-sensitive name.
            Invoke("OnComplete", 3f);
        }
    }
    public void OnComplete()
    {
        XrayMachine.GetComponent<AudioSource>().enabled = false;
        iTween.ScaleTo(XrayMachine, iTween.Hash(
                    "x", 0.5f,
                    "y", 0.5f,
                    "time", 0.5f,
                    "easetype", iTween.EaseType.linear
                    ));
        XrayPoint.SetActive(false);
        // This waits for the 0.5 s shrink to finish before anything moves.
        Invoke("onComplete2", 0.5f);
    }
    public void onComplete2()
    {
        StarParticles.SetActive(true);
        iTween.MoveTo(XrayMachine, iTween.Hash(
                "x", -7f,
                "time", 0.5f,
                "easetype", iTween.EaseType.linear
                ));
        // NextTool slides in at the same time as the machine exits.
        iTween.MoveTo(NextTool, iTween.Hash(
                "x", 2.45f,
                "time", 0.5f,
                "easetype", iTween.EaseType.linear
                ));
    }
}
