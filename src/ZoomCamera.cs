using UnityEngine;

public enum Zoom {none, zoomIn, zoomOut};
public class ZoomCamera : MonoBehaviour {
	
	public float maxZoom;
	public float zooming_Rate;
	public Zoom Zooming = Zoom.none;
	private float zoomFactor = 1f;
			
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Zoom.zoomIn is the branch that grows the zoom, adding zooming_Rate each frame until it
		// passes maxZoom; for example with a rate of 0.01 going from 1 to 2 takes about 100
		// frames.
		if(Zooming == Zoom.zoomIn)
		{
			// The test comes before the add, so the final value can overshoot maxZoom by up to one
			// step.
			if(zoomFactor <= maxZoom)
			{
				zoomFactor = zoomFactor + zooming_Rate;
				gameObject.GetComponent<tk2dCamera>().ZoomFactor = zoomFactor;
			}
		}
		else if(Zooming == Zoom.zoomOut)
		{
			// Zooming out steps back toward 1 and may end up to one step below it.
			if(zoomFactor > 1)
			{
				zoomFactor = zoomFactor - zooming_Rate;
				gameObject.GetComponent<tk2dCamera>().ZoomFactor = zoomFactor;
			}
		}
	}	
	
}
