/*
 * Places the object at y 7 with z 0 at start, drops it back to its scene position over 0.7 s, then
 * pulses it between its scale and 1.2 in an endless ping-pong loop.
 */
using UnityEngine;

public class DropDownThenAnnimate : MonoBehaviour
{
    Vector3 StartPosition;
    // Use this for initialization
    void Start()
    {
        StartPosition = gameObject.transform.position;
        gameObject.transform.position = new Vector3(StartPosition.x, 7, 0);
        iTween.MoveTo(gameObject, iTween.Hash("x", StartPosition.x, "y", StartPosition.y, "time", 0.7f, "easetype", iTween.EaseType.linear,
                 "oncompletetarget", gameObject, "oncomplete", "ScalingObject"));

    }
    public void ScalingObject()
    {
        iTween.ScaleTo(gameObject, iTween.Hash("x", 1.2f, "y", 1.2f, "time", 1f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
    }
    // Update is called once per frame
    void Update()
    {

    }
}
