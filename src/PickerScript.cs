/*
 * Runs a swab step in three phases, each gated by an enabled BoxCollider: drag the picker onto
 * Cotton to take it, onto Bottel to dip it, then rub it on CottonEffect until that sprite is fully
 * opaque. The Cotton hit enables Bottel's collider. The dip starts the Animator and schedules
 * AfterDip five seconds later. AfterDip enables CottonEffect's collider and sets IsDone. While the
 * player rubs, Pbar grows with the sprite's alpha, and at full alpha the picker is hidden and
 * Injection slides in.
 */
using UnityEngine;

public class PickerScript : MonoBehaviour
{
    public GameObject StarParticles;
    public GameObject Mask;
    public GameObject Pbar;
    public GameObject DetolPoint;
    Vector3 screenPoint;
    Vector3 offset;
    public GameObject Cotton;
    public GameObject Bottel;
    public GameObject CottonEffect;
    public GameObject Injection;
    bool isDragging;
    /// <summary>
    /// Set in AfterDip; OnMouseUp uses it to choose between the start spot and the spot used after
    /// the dip.
    /// </summary>
    public bool IsDone;

    // Start is called before the first frame update
    void Start()
    {
        Mask.GetComponent<tk2dSprite>().SortingOrder = 0;
        // The bar starts empty; the y scale of its first child is the fill.
        Pbar.transform.GetChild(0).transform.localScale = new Vector3(1, 0, 1);
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void OnMouseDown()
    {
        iTween.ScaleTo(gameObject.transform.GetChild(2).gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        // Pauses the iTween on child 0 while the picker is held; OnMouseUp sets it running again.
        gameObject.transform.GetChild(0).gameObject.GetComponent<iTween>().isRunning = false;

        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
        // Cotton pulses toward scale 0.9 and back while the press lasts, and OnMouseUp stops the
        // pulse.
        iTween.ScaleTo(Cotton, iTween.Hash("x", 0.9f, "y", 0.9f, "time", 0.5f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
    }

    void OnMouseDrag()
    {
        if (isDragging)
        {
            return;
        }
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = curPosition;

        // Phase one: child 1 replaces child 0, Cotton is removed, and Bottel's collider is enabled
        // for phase two.
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(Cotton.GetComponent<BoxCollider>().bounds) && Cotton.GetComponent<BoxCollider>().enabled)
        {
            gameObject.transform.GetChild(0).gameObject.SetActive(false);
            gameObject.transform.GetChild(1).gameObject.SetActive(true);
            Cotton.GetComponent<BoxCollider>().enabled = false;
            Cotton.SetActive(false);
            Bottel.GetComponent<BoxCollider>().enabled = true;
        }
       
        // Switching Bottel's collider off here makes the dip queue AfterDip only once.
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(Bottel.GetComponent<BoxCollider>().bounds) && Bottel.GetComponent<BoxCollider>().enabled)
        {
            gameObject.GetComponent<Animator>().enabled = true;
            // AfterDip runs five seconds later whether or not the press has ended, because Invoke
            // is not tied to the drag.
            Invoke("AfterDip", 5f);
            Bottel.GetComponent<BoxCollider>().enabled = false;
        }

        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(CottonEffect.GetComponent<BoxCollider>().bounds) && CottonEffect.GetComponent<BoxCollider>().enabled)
        {
            gameObject.GetComponent<AudioSource>().enabled = true;
            Debug.Log("HIII");
            // Each rubbing frame sets the colour to white and raises its alpha by 0.01; the bar
            // rises by the same step.
            CottonEffect.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, CottonEffect.GetComponent<tk2dSprite>().color.a + 0.01f);
            DetolPoint.SetActive(false);
            Pbar.transform.GetChild(0).transform.localScale = new Vector3(1, Pbar.transform.GetChild(0).transform.localScale.y + 0.01f, 1);
            // Ends when alpha plus 0.01 floors to 1, so from alpha 0 about 99 frames are needed;
            // float rounding can shift that by one.
            if (Mathf.FloorToInt(CottonEffect.GetComponent<tk2dSprite>().color.a + 0.01f) == 1)
            {
                // Hiding the picker stops further mouse events on it.
                gameObject.SetActive(false);
                Injection.SetActive(true);
                iTween.MoveTo(Injection, iTween.Hash("x",-0.24f,"time", 0.7f, "easetype", iTween.EaseType.linear));
                
                Pbar.SetActive(false);
                StarParticles.SetActive(true);
            }
        }
    }

    public void AfterDip()
    {
        gameObject.GetComponent<Animator>().enabled = false;
        // Places the picker at the post-dip spot, which OnMouseUp also uses once IsDone is set.
        gameObject.transform.position = new Vector3(-0.1299f, -3.86f);
        // A time of 0 makes this rotation and the scale below take effect at once.
        iTween.RotateTo(gameObject, iTween.Hash("z", 0f, "time", 0f, "easetype", iTween.EaseType.linear));
        gameObject.transform.GetChild(1).gameObject.SetActive(false);
        gameObject.transform.GetChild(2).gameObject.SetActive(true);
        iTween.ScaleTo(gameObject.transform.GetChild(2).gameObject, iTween.Hash("x", 0.8f, "y", 0.8f, "time", 0f, "easetype", iTween.EaseType.linear));
        Bottel.SetActive(false);
        CottonEffect.GetComponent<BoxCollider>().enabled = true;
        Bottel.GetComponent<BoxCollider>().enabled = false;
        IsDone = true;
        CottonEffect.SetActive(true);
        DetolPoint.SetActive(true);
        Pbar.SetActive(true);
    }

    void OnMouseUp()
    {
        gameObject.GetComponent<AudioSource>().enabled = false;
        // Stops the pulse started in OnMouseDown; this runs on every release, in every phase.
        Cotton.GetComponent<iTween>().isRunning = false;
        gameObject.transform.position = new Vector3(2.21f, -4.01f);
        gameObject.transform.GetChild(0).gameObject.GetComponent<iTween>().isRunning = true;
        if (!IsDone)
        {
            gameObject.transform.position = new Vector3(2.21f, -4.01f);
        }
        // After the dip, the picker returns to the post-dip spot and child 2 eases back to scale
        // 0.8, undoing the enlarge from OnMouseDown.
        if (IsDone)
        {
            iTween.ScaleTo(gameObject.transform.GetChild(2).gameObject, iTween.Hash("x", 0.8f, "y", 0.8f, "time",0.5f, "easetype", iTween.EaseType.linear));
            gameObject.transform.position = new Vector3(-0.1299f, -3.86f);
        }
    }
}
