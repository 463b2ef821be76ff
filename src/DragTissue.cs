/*
 * Lets the player drag a tissue over a blood sprite to wipe it away. Each drag frame that overlaps
 * the blood fades it a little and grows a progress bar. When the blood is fully faded, the tissue
 * is locked, the stars play, and the next tool slides in. The tissue box slides out and is then
 * destroyed.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragTissue : MonoBehaviour
{
    Vector3 screenPoint;
    Vector3 offset;

    public GameObject TissueBox;
    public GameObject Blood;
    public GameObject DustPointer;
    public GameObject StarParticles;
    public GameObject NextTool;
    public GameObject Pbar;
    int count = 0;

    /// <summary>
    /// Set once the blood is gone; after that, every mouse handler does nothing.
    /// </summary>
    bool isDone = false;

    void OnMouseDown()
    {
        if (!isDone)
        {
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            // Keeps the gap between the grab point and the object so it doesn't jump to the cursor
            // while dragging.
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
            gameObject.GetComponent<MeshRenderer>().enabled = true;
            DustPointer.SetActive(true);
            TissueBox.GetComponent<ScaleTo>().enabled = false;

            Pbar.SetActive(true);
        }
    }
    void OnMouseUp()
    {
        if (!isDone)
        {
            // Releasing puts the tissue back at a fixed local spot in its parent and hides it
            // again.
            gameObject.transform.localPosition = new Vector3(0f, 0.44f, 0f);
            gameObject.GetComponent<MeshRenderer>().enabled = false;
            gameObject.GetComponent<AudioSource>().enabled = false;
            TissueBox.GetComponent<ScaleTo>().enabled = true;
            DustPointer.SetActive(false);


        }
    }
    void OnMouseDrag()
    {
        if (isDone)
            return;

        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = curPosition;

        // Only overlap with the blood's collider plays the wiping sound and counts as progress;
        // dragging elsewhere mutes it.
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(Blood.GetComponent<BoxCollider>().bounds))
        {
            gameObject.GetComponent<AudioSource>().enabled = true;
            if (Blood.GetComponent<tk2dSprite>().color.a > 0)
            {
                DustPointer.SetActive(false);
                // Each overlapping frame lowers alpha by 0.01 and raises the bar's y scale by
                // 0.01, so blood starting at alpha 1 takes about 100 frames, and the bar ends near
                // scale 1.
                Blood.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, Blood.GetComponent<tk2dSprite>().color.a - 0.01f);
                Pbar.transform.GetChild(0).transform.localScale = new Vector3(1, Pbar.transform.GetChild(0).transform.localScale.y + 0.01f, 1);

            }
            else
            {
               
                // The bar is hidden and its fill reset to zero before the blood is disabled and
                // the tissue locked.
                Pbar.SetActive(false);
                Pbar.transform.GetChild(0).transform.localScale = new Vector3(1, 0, 1);
                Debug.Log(count);
                Blood.GetComponent<BoxCollider>().enabled = false;
                Blood.gameObject.SetActive(false);
                isDone = true;
                gameObject.GetComponent<AudioSource>().enabled = false;
                gameObject.GetComponent<MeshRenderer>().enabled = false;
                onComplete();
            }
        }
        else
        {
            gameObject.GetComponent<AudioSource>().enabled = false;
        }

    }


    public void DestroyTissue()
    {
        Destroy(TissueBox);
    }
    void onComplete()
    {
        // Turning the particles off and then on again restarts them even if they were already
        // active.
        StarParticles.SetActive(false);
        StarParticles.SetActive(true);
        NextTool.SetActive(true);
        iTween.MoveTo(NextTool, iTween.Hash("x", 2.3f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        // iTween calls DestroyTissue on this object after the 0.5 s slide, which removes the box.
        iTween.MoveTo(TissueBox, iTween.Hash("x", -8f, "time", 0.5f, "easetype", iTween.EaseType.linear,
               "oncompletetarget", gameObject, "oncomplete", "DestroyTissue"));
    }



}
