/*
 * Runs a wound-treating step: the player drags this tube onto the children of Wounds, one at a
 * time in child order tracked by count. OnMouseDown shows TubePointer on the current wound.
 * Touching that wound parks the tube beside it and plays audio, and Update fades the wound. After
 * three seconds OnComplete hides the wound. It then either moves on to the next wound or, after
 * the last one, shows the reward particles and NextButton.
 */
using UnityEngine;
using Firebase.Analytics;

public class TubeDrag : MonoBehaviour {
    public GameObject StarParticles;

	public GameObject BaloonParticles;

    public GameObject NextButton;

    public GameObject TubePointer;

    public GameObject Wounds;
    /// <summary>
    /// The wound being faded. It is set on contact and read by Update and OnComplete.
    /// </summary>
    private GameObject treatedWound;

    private bool IsDone = false;

    private bool isDragging = false;

    Vector3 ScreenPoint;
    Vector3 Offset;
    bool IsUpdate=false;
    bool IsUpdate1 = false;
    bool IsUpdate2 = false;
    /// <summary>
    /// Index of the Wounds child currently being treated.
    /// </summary>
    int count = 0;
    // Update is called once per frame
    void Update () {
        // Alpha drops 0.005 per frame. At 60 frames per second, the three-second wait removes
        // about 0.9 before OnComplete hides the wound.
        if(IsUpdate)
        {
            treatedWound.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, treatedWound.GetComponent<tk2dSprite>().color.a - 0.005f);
        }
    }

    void OnMouseDown()
    {
        if (!IsDone)
        {
            isDragging = false;
            // The pointer marks the wound at index count. OnMouseDrag also reads its position to
            // park the tube.
            TubePointer.transform.position = Wounds.transform.GetChild(count).transform.position;
            TubePointer.SetActive(true);
            iTween.ScaleTo(this.gameObject, iTween.Hash("x", .8f, "y", .8f, "time", .1f, "easetype", iTween.EaseType.linear));
            iTween.RotateTo(this.gameObject, iTween.Hash("z", 52.6f, "time", .1f, "easetype", iTween.EaseType.linear));
            ScreenPoint = Camera.main.WorldToScreenPoint(this.gameObject.transform.position);

            Offset = this.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));

            this.gameObject.GetComponent<ScaleTo>().enabled = false;
        }
    }
    void OnMouseUp()
    {
        if (!IsDone)
        {
            TubePointer.SetActive(false);
            iTween.ScaleTo(this.gameObject, iTween.Hash("x", .7f, "y", .7f, "time", .5f, "easetype", iTween.EaseType.linear));
            iTween.RotateTo(this.gameObject, iTween.Hash("z", 0, "time", .5f, "easetype", iTween.EaseType.linear));
            // Releasing before contact snaps the tube back to the rest position that OnComplete
            // also uses.
            this.gameObject.transform.position = new Vector3(2.171205f, -3.62f, 0);
            this.gameObject.GetComponent<ScaleTo>().enabled = true;
        }
    }
	void OnMouseDrag() {
        if (isDragging)
        {
            return;
        }

        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);

        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + Offset;
        transform.position = curPosition;
        // Only the current wound is tested, so wounds must be treated in child order.
        if (this.gameObject.GetComponent<BoxCollider>().bounds.Intersects(Wounds.transform.GetChild(count).GetComponent<BoxCollider>().bounds))
        {
            this.gameObject.GetComponent<AudioSource>().enabled = true;
            TubePointer.SetActive(false);
            treatedWound = Wounds.transform.GetChild(count).gameObject;
            IsUpdate = true;

            this.gameObject.transform.GetChild(0).gameObject.SetActive(true);
            this.gameObject.transform.position = new Vector3(TubePointer.transform.position.x+.6f, TubePointer.transform.position.y+.8f, 0);
            // Blocks the release reset and further dragging until OnComplete runs three seconds
            // later.
            IsDone = true;
            isDragging = true ;
            Invoke("OnComplete", 3);
        }
    }

    public void OnComplete()
    {
        treatedWound.SetActive(false);
        this.gameObject.GetComponent<AudioSource>().enabled = false;
        this.gameObject.transform.GetChild(0).gameObject.SetActive(false);
        IsUpdate = false;

        // With three wounds, count 0 and 1 advance here. At count 2 the else branch finishes the
        // step.
        if (count < Wounds.transform.childCount - 1)
        {
            IsDone = false;
            TubePointer.SetActive(false);

            iTween.ScaleTo(this.gameObject, iTween.Hash("x", .7f, "y", .7f, "time", .5f, "easetype", iTween.EaseType.linear));
            iTween.RotateTo(this.gameObject, iTween.Hash("z", 0, "time", .5f, "easetype", iTween.EaseType.linear));
            this.gameObject.transform.position = new Vector3(2.171205f, -3.62f, 0);
            this.gameObject.GetComponent<ScaleTo>().enabled = true;

            count++;
        }
        else
        {
            StarParticles.SetActive(true);

            this.gameObject.SetActive(false);
            NextButton.SetActive(true);
            BaloonParticles.SetActive(true);
        }
    }
   
}
