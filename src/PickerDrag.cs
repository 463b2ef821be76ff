/*
 * Runs a three-stage drag step with this object. The player drags it onto Cotton, then onto
 * Bottel, then rubs it over CottonEffect. Touching Cotton enables Bottel's collider, and AfterDip
 * enables CottonEffect's collider, which links the three OnMouseDrag checks. Touching Bottel
 * freezes input while an animation plays for three seconds. Rubbing then fills Pbar and fades
 * CottonEffect until the bar is full, which ends the step.
 */
using UnityEngine;
using Firebase.Analytics;
using UnityEngine.SocialPlatforms;

public class PickerDrag : MonoBehaviour {
    public GameObject StarParticles;
    public GameObject DetolPoint;
    public GameObject PerfumeBottel;
    public GameObject Pbar;

    Vector3 ScreenPoint;
    Vector3 Offset;

    /// <summary>
    /// Set when the dip starts or the bar fills. While true, OnMouseDown and OnMouseUp do nothing.
    /// </summary>
    bool IsDone = false;

    /// <summary>
    /// While true, OnMouseDrag returns at once, so the object stops following the pointer.
    /// </summary>
    bool isDragging = false;

    public GameObject Cotton;
    public GameObject Bottel;
    public GameObject CottonEffect;

    bool isMouseUp = false;
	  
	void Start () {
        // Starts the progress bar empty. OnMouseDrag grows this y scale toward 1.
        Pbar.transform.GetChild(0).transform.localScale = new Vector3(1, 0, 1);
	}
	// Update is called once per frame
	void Update () {
       

    }


    void OnMouseDown()
    {
        if (!IsDone)
        {
            Pbar.SetActive(true);
            this.gameObject.transform.GetChild(2).transform.localScale = new Vector3(1, 1, 1);
            ScreenPoint = Camera.main.WorldToScreenPoint(this.gameObject.transform.position);

            // Gap between the object and the grab point. OnMouseDrag adds it back so the object
            // does not jump to sit under the cursor.
            Offset = this.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));

            // Cotton pulses toward 0.9 scale until the first stage hides it.
            iTween.ScaleTo(Cotton, iTween.Hash("x", .9f, "y", .9f, "time", 0.5f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
            this.gameObject.GetComponent<ScaleTo>().enabled = false;
        }
    }
    void OnMouseUp()
    {
        if (!isMouseUp && !IsDone)
        {
            this.gameObject.GetComponent<AudioSource>().enabled = false;
            this.gameObject.transform.GetChild(2).transform.localScale = new Vector3(.8f, .8f, .8f);
            // Releasing early snaps the object back to the rest position that AfterDip also uses.
            this.gameObject.transform.position = new Vector3(2.04f, -3.58f, 0);
            Pbar.SetActive(false);
            DetolPoint.SetActive(true);
            this.gameObject.GetComponent<ScaleTo>().enabled = true;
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
        // First stage is gated on Cotton's collider, which this branch disables, so it runs once.
        // It enables Bottel's collider for the next stage.
        if (this.gameObject.GetComponent<BoxCollider>().bounds.Intersects(Cotton.GetComponent<BoxCollider>().bounds) && Cotton.GetComponent<BoxCollider>().enabled)
        {
            this.gameObject.transform.GetChild(0).gameObject.SetActive(false);
            this.gameObject.transform.GetChild(1).gameObject.SetActive(true);
            Cotton.GetComponent<BoxCollider>().enabled = false;
            Cotton.SetActive(false);
            Bottel.GetComponent<BoxCollider>().enabled = true;
            this.gameObject.GetComponent<ScaleTo>().enabled = false;

        }

        // The flags block dragging and the release reset while the Animator plays. AfterDip clears
        // them three seconds later.
        if (this.gameObject.GetComponent<BoxCollider>().bounds.Intersects(Bottel.GetComponent<BoxCollider>().bounds) && Bottel.GetComponent<BoxCollider>().enabled)
        {
            this.gameObject.GetComponent<Animator>().enabled = true;
            this.gameObject.GetComponent<ScaleTo>().enabled = false;
                      
            isMouseUp = true;
            IsDone = true;
            isDragging = true;
            Invoke("AfterDip", 3);
        }

        // Runs on every drag call while overlapping. Each call lowers CottonEffect alpha by 0.01
        // and grows the bar by 0.01.
        if (this.gameObject.GetComponent<BoxCollider>().bounds.Intersects(CottonEffect.GetComponent<BoxCollider>().bounds) && CottonEffect.GetComponent<BoxCollider>().enabled)
        {
            this.gameObject.GetComponent<AudioSource>().enabled = true;
            DetolPoint.SetActive(false);
            CottonEffect.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, CottonEffect.GetComponent<tk2dSprite>().color.a - .01f);
            Pbar.transform.GetChild(0).transform.localScale = new Vector3(1, Pbar.transform.GetChild(0).transform.localScale.y + .01f, 1);
            // Adding 0.01 before flooring ends the step once the bar reaches about 0.99, roughly
            // 99 overlapping drag calls from empty.
            if (Mathf.FloorToInt(Pbar.transform.GetChild(0).transform.localScale.y + .01f) == 1)
            {
                
                isMouseUp = true;
                IsDone = true;
                isDragging = true;
                StarParticles.SetActive(true);
                this.gameObject.SetActive(false);
                Pbar.SetActive(false);
                CottonEffect.SetActive(false);
                // PerfumeBottel is optional. When set, it appears and slides to x 1.88 over 0.7
                // seconds.
                if (PerfumeBottel != null)
                {
                    PerfumeBottel.SetActive(true);
                    iTween.MoveTo(PerfumeBottel, iTween.Hash("x", 1.88f, "time", .7f, "easetype", iTween.EaseType.linear));
                }
                
            }
            
        }
    }
    /// <summary>
    /// Invoked three seconds after the Bottel contact. It clears the flags, stops the Animator, and
    /// hides Cotton and Bottel. It then enables CottonEffect's collider so the third stage can
    /// start.
    /// </summary>
    public void AfterDip()
    {
        isDragging = false;
        IsDone = false;

        isMouseUp = false;

        this.gameObject.GetComponent<Animator>().enabled = false;
        this.gameObject.transform.GetChild(1).gameObject.SetActive(false);
        this.gameObject.transform.GetChild(2).gameObject.SetActive(true);
        Cotton.SetActive(false);
        Bottel.SetActive(false);
        Bottel.GetComponent<BoxCollider>().enabled = false;
        iTween.RotateTo(this.gameObject, iTween.Hash("z", 0, "time", 0, "easetype", iTween.EaseType.linear));
        this.gameObject.transform.position = new Vector3(2.04f, -3.58f, 0);

        Pbar.SetActive(true);
        DetolPoint.SetActive(true);
        CottonEffect.GetComponent<BoxCollider>().enabled = true;
        this.gameObject.GetComponent<ScaleTo>().enabled = true;
    }
}
