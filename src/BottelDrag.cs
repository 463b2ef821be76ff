/*
 * Drives a drag-to-spray tool. Pressing shows the spray target, the progress bar and the
 * particles. Dragging moves the object under the cursor, and each drag frame in which its box
 * collider overlaps the spray point's collider grows the bar by 0.01. Once the bar is full, the
 * object, bar and spray point are hidden and Picker slides in with iTween. Releasing before that
 * hides the effects and returns the object to its rest position, scale and rotation.
 */
using UnityEngine;

public class BottelDrag : MonoBehaviour
{
    public GameObject Picker;
    public GameObject Pbar;
    public GameObject SprayPoint;
    public GameObject DrayerParticles;
    Vector3 ScreenPoint;
    Vector3 Offset;
    bool IsDone;
    bool isDragging;
    // Start is called before the first frame update
    void Start()
    {
        // The bar's first child is its fill, so a y scale of 0 starts it empty; drag frames raise
        // it toward 1.
        Pbar.transform.GetChild(0).transform.localScale = new Vector3(1, 0, 1);

    }

    // Update is called once per frame
    void Update()
    {
 
    }

    void OnMouseDown()
    {
           SprayPoint.SetActive(true);
            Pbar.SetActive(true);
            DrayerParticles.SetActive(true);
            gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        gameObject.transform.localRotation = Quaternion.Euler(0, 0, 25);
            ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            // Offset keeps the grab point under the cursor, because each drag frame adds it to the
            // cursor's world point instead of centring the object on the cursor.
            Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));

        gameObject.GetComponent<ScaleTo>().enabled = false;

      

    }


    void OnMouseUp()
    {
        // Sound plays only while the object overlaps the target during a drag, so every release
        // cuts it.
        GetComponent<AudioSource>().enabled = false;
        if (!IsDone)
        {

            SprayPoint.SetActive(false);
     
            DrayerParticles.SetActive(false);
            gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            gameObject.transform.localRotation = Quaternion.Euler(0, 0, 0);
            gameObject.transform.position = new Vector3(2.34f, -3.51f, 0f);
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




        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(SprayPoint.GetComponent<BoxCollider>().bounds))
        {
            GetComponent<AudioSource>().enabled = true;
            Pbar.transform.GetChild(0).transform.localScale = new Vector3(1, Pbar.transform.GetChild(0).transform.localScale.y + 0.01f, 1);
            // The check adds another 0.01 to the already raised y, so the switch happens with the
            // fill at about 0.99, roughly 99 overlapping frames from empty.
            if (Mathf.FloorToInt((Pbar.transform.GetChild(0).transform.localScale.y + 0.01f)) == 1)
            {
                gameObject.SetActive(false);
                Pbar.SetActive(false);
                SprayPoint.SetActive(false);
                Picker.SetActive(true);
                iTween.MoveTo(Picker, iTween.Hash("x", 2.03f, "time", 0.7f, "easetype", iTween.EaseType.linear));
            }
        }

    }
}
