/*
 * Drives a drag tool that fades D8Effect. Pressing shows IcePointer and the bar and shrinks the
 * object to 0.8. Each drag frame that overlaps D8Effect's enabled collider lowers D8Effect's alpha
 * by 0.01 and raises the bar fill by 0.01. Once the fill is full, the object, bar and D8Effect are
 * hidden, Injection slides in and star particles start. On release, IsDone decides where the
 * object goes.
 */
using UnityEngine;

public class IceCubeScript : MonoBehaviour
{
    // Start is called before the first frame update
    public GameObject StarParticles;
    public GameObject IcePointer;
    public GameObject Injection;
    public GameObject Pbar;

    Vector3 ScreenPoint;
    Vector3 Offset;
    public GameObject D8Effect;
    bool IsDone;
    bool isDragging;
    void Start()
    {
        // The drag overlap test also requires this collider to be enabled, so it must be on before
        // any drag.
        D8Effect.GetComponent<BoxCollider>().enabled = true;
        // The fill starts empty at y scale 0.
        Pbar.transform.GetChild(0).transform.localScale = new Vector3(1, 0, 1);
    }

    // Update is called once per frame
    void Update()
    {
  

    }

    void OnMouseDown()
    {
        IcePointer.SetActive(true);
        Pbar.SetActive(true);
        iTween.ScaleTo(gameObject, iTween.Hash("x", 0.8f, "y", 0.8f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));

    }


    void OnMouseUp()
    {
        GetComponent<AudioSource>().enabled = false;
        if (!IsDone)
        {

            IcePointer.SetActive(false);
            // Without IsDone, a release sends the object back to its rest spot and eases it down
            // to 0.6 scale.
            gameObject.transform.position = new Vector3(2.22f, -3.44f);
            iTween.ScaleTo(gameObject, iTween.Hash("x", 0.6f, "y", 0.6f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        }
        if (IsDone)
        {

            gameObject.transform.position = new Vector3(-0.1299f, -3.86f);
        }

     

    }

    void OnMouseDrag()
    {
        if (isDragging)
            return;
      



        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);

        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + Offset;
        transform.position = curPosition;

        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(D8Effect.GetComponent<BoxCollider>().bounds) && D8Effect.GetComponent<BoxCollider>().enabled)
        {
            GetComponent<AudioSource>().enabled = true;
            IcePointer.SetActive(false);
            // Alpha and fill move by the same 0.01 step, so a sprite that starts at alpha 1 is
            // nearly transparent when the fill finishes near 0.99.
            D8Effect.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, D8Effect.GetComponent<tk2dSprite>().color.a - 0.01f);
            Pbar.transform.GetChild(0).transform.localScale = new Vector3(1, Pbar.transform.GetChild(0).transform.localScale.y + 0.01f, 1);
            if (Mathf.FloorToInt((Pbar.transform.GetChild(0).transform.localScale.y + 0.01f)) == 1)
            {
                gameObject.SetActive(false);
                Pbar.SetActive(false);
                D8Effect.SetActive(false);
                Injection.SetActive(true);
                iTween.MoveTo(Injection, iTween.Hash("x", 2f, "time", 0.7f, "easetype", iTween.EaseType.linear));
                StarParticles.SetActive(true);
            }
        }

    }

}
