/*
 * Runs a two-stage drag for a retractor tool, using count to track which stage is active. Pressing
 * lifts the tool and shows Pointer near the current retracter. Dragging onto Pointer locks input
 * through iscollide and isDrag and plays a tween. Stage one ends in OpenDrag, which unlocks input
 * and moves count to 2. Stage two ends in OpenSkin, which spreads both retracters, and its tween
 * then calls onComplete to finish the scene.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragLRetractor : MonoBehaviour
{
    /// <summary>
    /// screenPoint is filled on press but not read again in this class.
    /// </summary>
    private Vector3 screenPoint;
    /// <summary>
    /// World-space gap between the tool and the cursor at press time, so dragging keeps the grab
    /// point under the finger instead of snapping the tool's centre to it.
    /// </summary>
    private Vector3 offset;

    public GameObject Pointer, Retracter1, Retracter2, SkinOpening, Cut, StarParticle, Baloons, Next;
    bool isZoom, isZoomOut;

    /// <summary>
    /// Stage counter starting at 1; OpenDrag raises it to 2, and every branch below checks only for
    /// 1 or 2.
    /// </summary>
    int count = 1;

    /// <summary>
    /// Set after a successful drop so the rest of that drag gesture cannot move the tool; cleared
    /// on the next press once iscollide is false again.
    /// </summary>
    bool isDrag;
    /// <summary>
    /// Blocks press and release handling while a drop animation plays; OpenDrag clears it.
    /// </summary>
    bool iscollide;

    void OnMouseDown()
    {
        // While a drop tween runs, presses are ignored so they cannot interrupt it.
        if (iscollide == false)
        {
            isDrag = false;

            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);

            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));

            // The idle pulsing ScaleTo component is turned off so it does not fight the 1.1 scale
            // tween.
            gameObject.GetComponent<ScaleTo>().enabled = false;
            iTween.ScaleTo(gameObject, iTween.Hash("x", 1.1f, "y", 1.1f, "time", 0.3f));

            if (count == 1)
            {
                // In stage one the target sits 0.5 units below Retracter1; in stage two it sits
                // 0.5 units above Retracter2.
                Pointer.transform.position = new Vector3(Retracter1.transform.position.x, Retracter1.transform.position.y - .5f, 0);
                iTween.RotateTo(gameObject, iTween.Hash("z", 66f, "time", 0.3f));
                Pointer.SetActive(true);
            }
            if (count == 2)
            {
                Pointer.transform.position = new Vector3(Retracter2.transform.position.x, Retracter2.transform.position.y + .5f, 0);
                iTween.RotateTo(gameObject, iTween.Hash("z", 106f, "time", 0.3f));
                Pointer.SetActive(true);
            }
        }

    }

    void Update()
    {
        
    }

    void OnMouseUp()
    {
        // A release after a drop is skipped, so the tool stays where the drop tween sends it.
        if (iscollide == false)
        {

            if (count == 1)
            {
                iTween.RotateTo(gameObject, iTween.Hash("z", 0f, "time", 0.3f));
            }
            if (count == 2)
            {
                iTween.RotateTo(gameObject, iTween.Hash("z", 213f, "time", 0.01f));
            }

            // Returns the tool to its rest spot at (0, -4.28) and restores the pulse.
            iTween.MoveTo(gameObject, iTween.Hash("x", 0f, "y", -4.28f, "time", 0.3f));
            iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.3f));
            gameObject.GetComponent<ScaleTo>().enabled = true;


            Pointer.SetActive(false);

        }
    }

    /// <summary>
    /// Called by name by iTween when the stage-one tween to (0, -4.2) ends, so input opens again
    /// for stage two.
    /// </summary>
    public void OpenDrag()
    {
        gameObject.GetComponent<ScaleTo>().enabled = true;
        iscollide = false;
        count++;
    }


    /// <summary>
    /// Moves the two retracters 0.7 units apart over 0.75 s; only Retracter2's tween calls back
    /// into onComplete.
    /// </summary>
    public void OpenSkin()
    {
        iTween.MoveTo(Retracter1, iTween.Hash("y", Retracter1.transform.position.y - .7f, "time", 0.75f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(Retracter2, iTween.Hash("y", Retracter2.transform.position.y + .7f, "time", 0.75f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "onComplete"));

        SkinOpening.SetActive(true);
    }

    void OnMouseDrag()
    {
        if (isDrag == true)
        {
            return;
        }

        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);

        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = curPosition;


        // Stays true in stage one until Retracter1 is shown and count changes, which is why the
        // counter, not the overlap, decides the branch.
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
        {
            gameObject.transform.position = new Vector3(0f, -6.7f, 0);
            iTween.RotateTo(gameObject, iTween.Hash("z", 213f, "time", 0.01f));

            if (count == 1)
            {
                iscollide = true;
                isDrag = true;
                Pointer.SetActive(false);
                Retracter1.SetActive(true);
                iTween.MoveTo(gameObject, iTween.Hash("x", 0f, "y", -4.2f, "time", 1f, "oncompletetarget", gameObject, "oncomplete", "OpenDrag"));
            }
            if (count == 2)
            {
                iscollide = true;
                isDrag = true;
                Pointer.SetActive(false);
                Retracter2.SetActive(true);

                // In stage two the tool's mesh is hidden and it jumps almost at once to (0, -6),
                // which starts OpenSkin.
                gameObject.GetComponent<MeshRenderer>().enabled = false;


                iTween.MoveTo(gameObject, iTween.Hash("x", 0f, "y", -6f, "time", 0.01f, "oncompletetarget", gameObject, "oncomplete", "OpenSkin"));
                isZoom = true;
            }
        }
    }


    void onComplete()
    {
        iTween.MoveTo(Next, iTween.Hash("x", 2.55f, "time", .5f, "easetype", iTween.EaseType.linear));
        Baloons.SetActive(true);

        isZoomOut = false;

        // Switching off and then on again restarts the particle effect even when it is already
        // active.
        StarParticle.SetActive(false);
        StarParticle.SetActive(true);

        Cut.SetActive(false);

        // Only this component is removed, so the object stays visible but no longer reacts to the
        // mouse.
        Destroy(gameObject.GetComponent<DragLRetractor>());
    }
}
