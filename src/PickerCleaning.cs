/*
 * Drives a picker that carries three items to Tray one at a time. Each item's box collider acts as
 * a gate: Start opens the first gate, and each drop into the tray opens the next, chosen by count.
 * Dragging over an open item hides it, swaps the empty child 0 for the loaded child 1 and enables
 * child 1's collider. Touching the tray then shows the tray child at index count and empties the
 * picker. After the third drop, IceCubes slides in and the tray slides away.
 */
using UnityEngine;

public class PickerCleaning : MonoBehaviour
{
    // Start is called before the first frame update
    public GameObject StarParticles;
    public GameObject IceCubes;
    public GameObject Tray;
    public GameObject PickerStuff1;
    public GameObject PickerStuff2;
    public GameObject PickerStuff3;

    Vector3 ScreenPoint;
    Vector3 Offset;
    public bool IsDone;
    int count;
    bool isDragging;
    void Start()
    {
        // Opens the first item's gate; the tray-drop branch opens the others in order.
        PickerStuff1.GetComponent<BoxCollider>().enabled = true;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnMouseDown()
    {
        // The tray slides on screen for the length of a press and slides back to x -5 on release.
        iTween.MoveTo(Tray, iTween.Hash("x", -1.78f, "time", 0.7f, "easetype", iTween.EaseType.linear));

        // Clears the lock set by the last tray drop, so each new press can drag again.
        isDragging = false;
        iTween.ScaleTo(transform.GetChild(0).gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.5f, "easetype", iTween.EaseType.linear));

        ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
        gameObject.GetComponent<ScaleTo>().enabled = false;

    }

    void OnMouseUp()
    {
        GetComponent<AudioSource>().enabled = false;
        // Every release snaps the picker back to its rest spot, whether it is loaded or not.
        gameObject.transform.position = new Vector3(2.03f, -2.89f);
        iTween.MoveTo(Tray, iTween.Hash("x", -5f, "time", 0.7f, "easetype", iTween.EaseType.linear));
        
        if (!IsDone)
        {
            // Unless IsDone is set, the empty head (child 0) eases back to its 0.7 idle scale.
            iTween.ScaleTo(transform.GetChild(0).gameObject, iTween.Hash("x", 0.7f, "y", 0.7f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        }
        if (IsDone)
        {

        }
        gameObject.GetComponent<ScaleTo>().enabled = true;

    }



    void OnMouseDrag()
    {
        if (isDragging)
            return;


        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);

        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + Offset;
        transform.position = curPosition;
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(PickerStuff1.GetComponent<BoxCollider>().bounds) && PickerStuff1.GetComponent<BoxCollider>().enabled)
        {
            GetComponent<AudioSource>().enabled = true;
            transform.GetChild(0).gameObject.SetActive(false);
            transform.GetChild(1).gameObject.SetActive(true);
            PickerStuff1.SetActive(false);
            // Disabling the gate right away keeps the next drag frame from collecting the same
            // item again.
            PickerStuff1.GetComponent<BoxCollider>().enabled = false;
            transform.GetChild(1).GetComponent<BoxCollider>().enabled = true;
        }
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(PickerStuff2.GetComponent<BoxCollider>().bounds) && PickerStuff2.GetComponent<BoxCollider>().enabled)
        {
            GetComponent<AudioSource>().enabled = true;
            transform.GetChild(0).gameObject.SetActive(false);
            transform.GetChild(1).gameObject.SetActive(true);
            PickerStuff2.GetComponent<BoxCollider>().enabled= false;
            PickerStuff2.SetActive(false);
            transform.GetChild(1).GetComponent<BoxCollider>().enabled = true;
            // count records which item is carried (0, 1 or 2), and it is also the index of the
            // tray child shown on the drop.
            count = 1;
        }
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(PickerStuff3.GetComponent<BoxCollider>().bounds) && PickerStuff3.GetComponent<BoxCollider>().enabled)
        {
            GetComponent<AudioSource>().enabled = true;
            transform.GetChild(0).gameObject.SetActive(false);
            transform.GetChild(1).gameObject.SetActive(true);
            PickerStuff3.GetComponent<BoxCollider>().enabled = false;
            PickerStuff3.SetActive(false);
            transform.GetChild(1).GetComponent<BoxCollider>().enabled = true;
            count = 2;
        }
            // The loaded child's collider doubles as a carrying flag, so an empty picker passing
            // over the tray does nothing.
            if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(Tray.GetComponent<BoxCollider>().bounds) && transform.GetChild(1).GetComponent<BoxCollider>().enabled)
        {
            GetComponent<AudioSource>().enabled = false;


            Tray.transform.GetChild(count).gameObject.SetActive(true);
            transform.GetChild(0).gameObject.SetActive(true);
            transform.GetChild(1).gameObject.SetActive(false);
            // The picker is empty again, so the tray takes no drop until the next pickup.
            transform.GetChild(1).GetComponent<BoxCollider>().enabled = false;
            // For example, dropping the first item (count 0) opens PickerStuff2's gate, and
            // dropping the second (count 1) opens PickerStuff3's.
            if(count == 0)
            {
                PickerStuff2.GetComponent<BoxCollider>().enabled = true;
            }
            if(count == 1)
            {
                PickerStuff3.GetComponent<BoxCollider>().enabled = true;         
            }
            if (count == 2)
            {
                StarParticles.SetActive(true);
                gameObject.SetActive(false);
                IceCubes.SetActive(true);
                iTween.MoveTo(IceCubes, iTween.Hash("x", 2.22f, "time", 3f, "easetype", iTween.EaseType.linear));
                iTween.MoveTo(Tray, iTween.Hash("x", -5, "time", 0.7f, "easetype", iTween.EaseType.linear));

            }
            GetComponent<BoxCollider>().enabled = true;
            // Locks further drag frames after a drop, so the picker stays at its rest spot until
            // the next press.
            isDragging = true;
            gameObject.transform.position = new Vector3(2.03f, -2.89f);
            iTween.ScaleTo(transform.GetChild(0).gameObject, iTween.Hash("x", 0.7f, "y", 0.7f, "time", 0.5f, "easetype", iTween.EaseType.linear));

        }


    }
}
