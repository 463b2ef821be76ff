/*
 * Lets the player drag a tube onto a series of germs in order, one wound at a time. woundNumber
 * indexes matching children of Germs and Pointers, so both must have the same child order. When
 * the tube touches the current germ, it snaps beside it and grows the germ's first child. iTween
 * then calls openDrag, which either moves to the next wound or ends the sequence. After the last
 * wound, NextTool slides in, and Pointers, Germs and the tube are destroyed.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragTube : MonoBehaviour
{
    Vector3 screenPoint;
    Vector3 offset;
    public float XPos_moveOnActive;
    public float rotationDegree_OnClick;
    public float delayTime;
    public float time;
    /// <summary>
    /// isCollide blocks mouse down and up while a wound is being treated; isDrag stops further
    /// dragging until the next mouse down clears it.
    /// </summary>
    bool isDrag = false, isCollide = false, isFading = false;
    public GameObject Germs;
    public GameObject Pointers;
    public GameObject NextTool;
    public GameObject StarParticles;

    int woundNumber = 0;
    GameObject Germ;

    void OnMouseDown()
    {
        if (!isCollide)
        {
            isDrag = false;
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            // Keeps the gap between the grab point and the tube so it follows the cursor without
            // jumping.
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));

            gameObject.transform.localScale = new Vector3(1, 1, 1);
            iTween.RotateTo(this.gameObject, iTween.Hash("x", gameObject.transform.localRotation.x, "y",
               gameObject.transform.localRotation.y, "z", rotationDegree_OnClick, "time", time, "easeType", iTween.EaseType.linear));
            gameObject.GetComponent<ScaleTo>().enabled = false;
            this.Pointers.SetActive(true);
        }

    }
    void OnMouseUp()
    {
        if (!isCollide)
        {
            Pointers.SetActive(false);
            // Released without a hit, the tube returns to a fixed spot and its tilt is undone.
            iTween.MoveTo(this.gameObject, new Vector3(0f, -4f, 0), 0.2f);
            iTween.RotateTo(this.gameObject, iTween.Hash("z", 0f, "time", 0.1f));
            gameObject.GetComponent<ScaleTo>().enabled = true;
        }
    }
    void OnMouseDrag()
    {
        if (isDrag)
            return;
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = curPosition;
        if (isDrag)
            return;
        // The tube's second child must overlap the current germ's collider, and that collider must
        // still be on; turning it off below keeps a treated germ from matching again.
        if (gameObject.transform.GetChild(1).gameObject.GetComponent<BoxCollider>().bounds.Intersects(Germs.transform.GetChild(woundNumber).gameObject.GetComponent<BoxCollider>().bounds) && Germs.transform.GetChild(woundNumber).gameObject.GetComponent<BoxCollider>().enabled == true)
        {
            isCollide = true;

            isDrag = true;



            Pointers.transform.GetChild(woundNumber).gameObject.SetActive(false);
            // Snaps the tube to a fixed offset from the germ, using the germ's world position as
            // the tube's local position.
            gameObject.transform.localPosition = new Vector3(Germs.transform.GetChild(woundNumber).transform.position.x + 0.92f, Germs.transform.GetChild(woundNumber).transform.position.y + 1.58f, 0);
            gameObject.transform.localRotation = Quaternion.Euler(0f, 0f, 0);
            Germs.transform.GetChild(woundNumber).gameObject.GetComponent<BoxCollider>().enabled = false;

            this.gameObject.transform.GetChild(0).gameObject.SetActive(true);
            Germs.transform.GetChild(woundNumber).transform.GetChild(0).gameObject.SetActive(true);
            // Grows the germ's first child to full size over 1.8 s, then iTween calls openDrag on
            // the tube.
            iTween.ScaleTo(Germs.transform.GetChild(woundNumber).transform.GetChild(0).gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 1.8f, "easetype", iTween.EaseType.linear,
               "oncompletetarget", this.gameObject, "oncomplete", "openDrag"));
            // Stored so openDrag knows which germ to shrink.
            Germ = Germs.transform.GetChild(woundNumber).gameObject;

        }

    }
    public void openDrag()
    {
        iTween.ScaleTo(Germ, iTween.Hash("x", 0f, "y", 0f, "time", 1f, "easetype", iTween.EaseType.linear));
        this.gameObject.transform.GetChild(0).transform.localScale = new Vector3(0, 0, 0);
        this.gameObject.transform.GetChild(0).gameObject.SetActive(false);
        // For example, with 3 germ children this branch runs after wounds 0 and 1, and onComplete
        // runs after wound 2.
        if (woundNumber < Germs.transform.childCount - 1)
        {
            // Clearing isCollide lets the next mouse down start a new drag toward the newly shown
            // pointer.
            isCollide = false;
            woundNumber = woundNumber + 1;
            Pointers.transform.GetChild(woundNumber).gameObject.SetActive(true);
            iTween.MoveTo(this.gameObject, new Vector3(0f, -4f, 0), 0.2f);
            iTween.RotateTo(this.gameObject, iTween.Hash("z", 0f, "time", 0.1f));
            gameObject.GetComponent<ScaleTo>().enabled = true;
        }
       
        else
        {
            onComplete();
        }
       

    }
    public void DestroyObject()
    {
        Destroy(Pointers);
        Destroy(Germs);
        Destroy(this.gameObject);
    }
    void onComplete()
    {

        StarParticles.SetActive(false);
        StarParticles.SetActive(true);
        iTween.MoveTo(NextTool, iTween.Hash("x", 0f, "time", 1f, "easetype", iTween.EaseType.linear));
        // DestroyObject runs when this 1 s slide ends, removing the pointers, the germs and the
        // tube.
        iTween.MoveTo(this.gameObject, iTween.Hash("x", -8f, "time", 1f, "easetype", iTween.EaseType.linear,
               "oncompletetarget", this.gameObject, "oncomplete", "DestroyObject"));
    }
}
