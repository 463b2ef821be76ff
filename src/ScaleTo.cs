/*
 * Makes an object pulse by shrinking its x and y by Speed every frame down to ScaleDown, then
 * growing them back to ScaleUp, and repeating; the two flags hold which direction is running.
 */
using UnityEngine;

public class ScaleTo : MonoBehaviour {

    private bool isScalein=true, isScaleOut;


    public float ScaleUp, ScaleDown, Speed;



    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        if (isScalein)
        {
            // The step is per frame rather than per second, so the pulse speed follows the frame
            // rate; z is always forced to 0.
            this.gameObject.transform.localScale = new Vector3(this.gameObject.transform.localScale.x - Speed
                                                                    ,this.gameObject.transform.localScale.y- Speed,0f);
            if (this.gameObject.transform.localScale.y <= ScaleDown)
            {
                isScalein = false;
                isScaleOut = true;
            }
        }

        if (isScaleOut)
        {
            this.gameObject.transform.localScale = new Vector3(this.gameObject.transform.localScale.x +  Speed
                                                                   , this.gameObject.transform.localScale.y + Speed,0f);
            if (this.gameObject.transform.localScale.x >= ScaleUp)
            {
                isScalein = true;
                isScaleOut = false;
            }
        }
	}
}
