/*
 * Drag handler for a lazer tool that fades a wound sprite while its first child overlaps it. The
 * fade advances one step on every drag frame with overlap and fills Pbar as it goes. When the
 * alpha reaches zero, isDone locks all input and the scene-finish effects play. The tool then
 * slides off screen, and its tween callback destroys both the wound and the tool.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragLazer : MonoBehaviour
{
    private Vector3 screenPoint;
    private Vector3 offset;

    public GameObject Wound, NextButton, Baloons;
    public GameObject pointer;
    public GameObject StarParticles;
    public GameObject Pbar;

    /// <summary>
    /// Set once the wound has fully faded; each mouse handler checks it first.
    /// </summary>
    bool isDone;

    void OnMouseDown()
    {
        if(isDone == true)
        {
            return;
        }

        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));

        // The first child carries the collider tested against Wound and is only shown while the
        // tool is held.
        gameObject.transform.GetChild(0).gameObject.SetActive(true);
        gameObject.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);

        // The pointer marks the wound so the player knows where to aim.
        pointer.transform.position = Wound.transform.position;

        pointer.SetActive(true);

        gameObject.GetComponent<ScaleTo>().enabled = false;

        Pbar.SetActive(true);

    }

    void OnMouseUp()
    {
        if(isDone == false)
        {
            // The release tween puts the tool back at its tilted rest pose; Pbar stays visible, so
            // earlier progress stays on screen.
            iTween.MoveTo(gameObject, new Vector3(2.51f, -3.1f, 0f), 0.2f);
            gameObject.transform.localRotation = Quaternion.Euler(0f, 0f, -27.3f);

            gameObject.transform.GetChild(0).gameObject.SetActive(false);
            gameObject.transform.GetChild(1).gameObject.SetActive(false);
            pointer.SetActive(false);

            gameObject.GetComponent<ScaleTo>().enabled = true;

        }
    }

    void OnMouseDrag()
    {
        if(isDone == true)
        {
            return;
        }

        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);

        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = curPosition;

        // The overlap uses the first child's collider, not the tool's own, so only that part of
        // the tool counts.
        if (gameObject.transform.GetChild(0).GetComponent<BoxCollider>().bounds.Intersects(Wound.GetComponent<BoxCollider>().bounds)){

            pointer.SetActive(false);
            // The second child is shown only while overlapping, and the else branch below hides it
            // again.
            gameObject.transform.GetChild(1).gameObject.SetActive(true);

            if (Wound.GetComponent<tk2dSprite>().color.a > 0) 
            {
                // Each overlapping drag frame lowers alpha by 0.01 and forces RGB to white.
                // Starting from alpha 1, about a hundred such frames fade it out, and float
                // rounding can add one more.
                Wound.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, Wound.GetComponent<tk2dSprite>().color.a - 0.01f);

                // The bar grows by the same 0.01 per step, so its fill tracks how much of the
                // wound has faded.
                Pbar.transform.GetChild(0).transform.localScale = new Vector3(1f, Pbar.transform.GetChild(0).transform.localScale.y + 0.01f, 1f);
            }
            else
            {
                Wound.gameObject.SetActive(false);

                StarParticles.SetActive(false);
                StarParticles.SetActive(true);
                isDone = true;

                Pbar.SetActive(false);

                Baloons.SetActive(true);

                iTween.MoveTo(NextButton, iTween.Hash("x", 2.56f, "time", 1f, "easetype", iTween.EaseType.linear));

                // The tool slides to x -8 and then calls onComplete by name, so it is destroyed
                // only after it leaves the view.
                iTween.MoveTo(gameObject, iTween.Hash("x", -8f, "time", 1f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "onComplete"));

            }

        }

        else
        {
            gameObject.transform.GetChild(1).gameObject.SetActive(false);
        }

    }

    void onComplete()
    {
        Destroy(Wound);
        Destroy(gameObject);
    }
}
