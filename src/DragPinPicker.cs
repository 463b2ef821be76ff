/*
 * Drag handler for a picker tool that carries pins one at a time from Pins into Tray. Pressing
 * shows the pointers and slides Tray in; releasing puts the tool back in a rest pose chosen by
 * isGlass and isOperation. During a drag, touching an active pin hides that pin and swaps in
 * PickerAfterPick, and touching Tray drops the pin into the next tray slot. count links pickups to
 * tray slots and, once it equals the number of pins, ends the task.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragPinPicker : MonoBehaviour
{

    private Vector3 screenPoint;
    private Vector3 offset;

    public GameObject pickerCollider, Pins, PickerAfterPick, StarParticles, Pointers, NextTool, Tray;

    /// <summary>
    /// These two flags only choose the rest pose and where NextTool slides to.
    /// </summary>
    public bool isGlass, isOperation;

    /// <summary>
    /// Number of pins picked so far. It also indexes the tray slots: after the first pick count is
    /// 1, so the drop lights Tray child 0.
    /// </summary>
    int count;

    bool isDone;

    void OnMouseDown()
    {
        if (isDone == false)
        {
            iTween.RotateTo(gameObject, iTween.Hash("z", .0f, "time", 0.2f));
            Pointers.SetActive(true);

            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);

            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));

            gameObject.GetComponent<ScaleTo>().enabled = false;
            // Full scale while held; releasing shrinks the tool back to 0.7.
            gameObject.transform.localScale = new Vector3(1f, 1f, 1f);

            iTween.MoveTo(Tray, iTween.Hash("x", -1.79f, "time", 0.5f, "easetype", iTween.EaseType.linear));

        }
    }

    void OnMouseUp()
    {
        if (isDone == false)
        {
            // isOperation set to true wins over isGlass, and the else branch sends the tool to (0,
            // -4.19) at -18 degrees.
            if (isGlass == true && isOperation == false)
            {
                iTween.RotateTo(gameObject, iTween.Hash("z", -10.06f, "time", 0.2f));

                iTween.MoveTo(gameObject, new Vector3(2.42f, -3.19f, 0f), 0.2f);
            }
            else if (isGlass == false && isOperation == false)
            {
                iTween.MoveTo(gameObject, new Vector3(2.3f, -3.19f, 0f), 0.2f);
                iTween.RotateTo(gameObject, iTween.Hash("z", 45f, "time", 0.2f));
            }
            else
            {
                iTween.RotateTo(gameObject, iTween.Hash("z", -18f, "time", 0.2f));

                iTween.MoveTo(gameObject, new Vector3(0f, -4.19f, 0f), 0.2f);
            }

            gameObject.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
            Pointers.SetActive(false);

            gameObject.GetComponent<ScaleTo>().enabled = true;

            // Tray slides back out to x -5 on every release before the task is done.
            iTween.MoveTo(Tray, iTween.Hash("x", -5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        }
    }

    void OnMouseDrag()
    {
        if (isDone == true)
        {
            return;
        }

        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);

        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = curPosition;


        for (int i = 0; i < Pins.transform.childCount; i++)
        {
            // A pickup needs an empty picker, shown by PickerAfterPick being inactive, and a pin
            // that is still active.
            if (PickerAfterPick.activeSelf == false && Pins.transform.GetChild(i).gameObject.activeSelf == true)
            {
                if (pickerCollider.GetComponent<BoxCollider>().bounds.Intersects(Pins.transform.GetChild(i).GetComponent<BoxCollider>().bounds))
                {
                    Pins.transform.GetChild(i).gameObject.SetActive(false);
                    gameObject.GetComponent<MeshRenderer>().enabled = false;
                    PickerAfterPick.SetActive(true);
                    count++;

                    // Pointers children are matched to Pins children by index, so both need the
                    // same order and count.
                    Pointers.transform.GetChild(i).gameObject.SetActive(false);
                }
            }

            else if (pickerCollider.GetComponent<BoxCollider>().bounds.Intersects(Tray.GetComponent<BoxCollider>().bounds))
            {
                Tray.transform.GetChild(count - 1).gameObject.SetActive(true);
                gameObject.GetComponent<MeshRenderer>().enabled = true;
                PickerAfterPick.SetActive(false);

                // With 3 pins, the third drop makes count 3, equal to childCount, so the task ends
                // and the loop stops.
                if (count == Pins.transform.childCount)
                {
                    isDone = true;
                    onComplete();
                    break;
                }
            }
        }
    }


    /// <summary>
    /// Called by name when NextTool's tween ends, removing both the tray and the picker.
    /// </summary>
    public void DestroyObect()
    {
        Destroy(Tray);
        Destroy(gameObject);
    }

    void onComplete()
    {

        Destroy(Pins);
        NextTool.SetActive(true);

        StarParticles.SetActive(false);
        StarParticles.SetActive(true);

        // The picker and tray leave to x -8 together while NextTool slides in, to x 0 in operation
        // mode or x 2.3 otherwise.
        iTween.MoveTo(gameObject, iTween.Hash("x", -8f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(Tray, iTween.Hash("x", -8f, "time", 0.5f, "easetype", iTween.EaseType.linear));

        if (isOperation == false)
        {
            iTween.MoveTo(NextTool, iTween.Hash("x", 2.3f, "time", 0.5f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "DestroyObect"));
        }

        else
        {
            iTween.MoveTo(NextTool, iTween.Hash("x", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "DestroyObect"));
        }
    }
}
