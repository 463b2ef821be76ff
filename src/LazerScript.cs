/*
 * Drives a drag tool that fades the children of Wounds in turn, with count indexing the current
 * wound. Pressing shows WoundPointer, the tool's first child and the bar. Each drag frame in which
 * the tool's third child overlaps the wound lowers the wound's alpha by 0.01 and raises the fill
 * by 0.01. A faded wound advances count and resets the bar. After three wounds, onComplete hides
 * the effects, sends the tool to x -8 and slides Tube in.
 */
using UnityEngine;

public class LazerScript : MonoBehaviour
{
    public GameObject StarParticles;
    public GameObject WoundPointer;
    public GameObject Tube;
    public GameObject Pbar;
    public GameObject Wounds;

        Vector3 ScreenPoint;
        Vector3 Offset;
        int count;

        bool IsDone;

    bool isDragging;
    // Start is called before the first frame update
    void Start()
    {

        Pbar.transform.GetChild(0).transform.localScale = new Vector3(1, 0, 1);
    }

    // Update is called once per frame
    void Update()
    {

    }


    void OnMouseDown()
    {
        if (!IsDone)
        {

            WoundPointer.transform.position = Wounds.transform.GetChild(count).transform.position;
            WoundPointer.SetActive(true);

            transform.GetChild(0).gameObject.SetActive(true);
            Pbar.SetActive(true);

            isDragging = false;
            gameObject.transform.localScale = new Vector3(1, 1, 1);

            ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
            gameObject.GetComponent<ScaleTo>().enabled = false;
        }
    }


    void OnMouseUp()
    {
        if (!IsDone)
        {
            WoundPointer.SetActive(false);
            Pbar.SetActive(false);
            transform.GetChild(0).gameObject.SetActive(false);
            gameObject.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            gameObject.transform.position = new Vector3(2.61f, -2.98f, 0f);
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




        // The hit test uses child 2's collider, not the object's own, so only that part of the
        // tool has to reach the wound.
        if (transform.GetChild(2).GetComponent<BoxCollider>().bounds.Intersects(Wounds.transform.GetChild(count).GetComponent<BoxCollider>().bounds))
        {
            WoundPointer.SetActive(false);
            // Starting from alpha 1, about 100 overlapping frames empty a wound, by which time the
            // fill has risen by about 1.
            if (Wounds.transform.GetChild(count).GetComponent<tk2dSprite>().color.a > 0)
            {
                Wounds.transform.GetChild(count).GetComponent<tk2dSprite>().color = new Color(1, 1, 1, Wounds.transform.GetChild(count).GetComponent<tk2dSprite>().color.a - 0.01f);
                Pbar.transform.GetChild(0).transform.localScale = new Vector3(1, Pbar.transform.GetChild(0).transform.localScale.y + 0.01f, 1);
            }
            else
            {
                count = count + 1;

                // Three wounds are fixed here, so Wounds needs at least three children: counts 1
                // and 2 move the pointer on, and count 3 finishes.
                if (count < 3)
                {
                    Pbar.transform.GetChild(0).transform.localScale = new Vector3(1, 0, 1);

                    WoundPointer.transform.position = Wounds.transform.GetChild(count).transform.position;
                    WoundPointer.SetActive(true);
                }
                else
                {
                    IsDone = true;
                    // isDragging stops further drag frames, and IsDone makes press and release do
                    // nothing.
                    isDragging = true;
                    onComplete();
                }
            }
         


        }

    }

    void onComplete()
    {
        transform.GetChild(0).gameObject.SetActive(false);
        Pbar.SetActive(false);
        // Deactivating first means the particles' object goes through a fresh enable even if it
        // was already active.
        StarParticles.SetActive(false);
        StarParticles.SetActive(true);
        iTween.MoveTo(gameObject, iTween.Hash("x", -8f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        Tube.SetActive(true);
        iTween.MoveTo(Tube, iTween.Hash("x", 2.171205f, "time", 0.5f, "easetype", iTween.EaseType.linear));

    }
}
