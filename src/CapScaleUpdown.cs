/*
 * Pulses the object between its scale and 0.9 with a ping-pong iTween loop. One click hides it and
 * turns on Picker's box collider and ScaleTo component, handing input over to Picker.
 */
using UnityEngine;

public class CapScaleUpdown : MonoBehaviour
{
    Vector3 ScreenPoint;
    Vector3 Offset;
    // Start is called before the first frame update
    void Start()
    {
        iTween.ScaleTo(gameObject, iTween.Hash("x", 0.9f, "y", 0.9f, "time", 0.5f,  "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
    }

    // Update is called once per frame
    void Update()
    {
     
    }

    public GameObject Picker;
    void OnMouseDown()
    {
        ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
        gameObject.SetActive(false);
        // Enabling this collider is what lets Picker receive mouse events from here on.
        Picker.GetComponent<BoxCollider>().enabled = true;
        Picker.GetComponent<ScaleTo>().enabled = true;
    }
}
