/*
 * Scales the object with iTween from Start and again from every OnEnable, choosing a looping
 * ScaleBy, a one-off ScaleTo, or by default a looping ScaleTo.
 */
using UnityEngine;

public class ScaleUpDownU : MonoBehaviour {
	
	public float xScale;
	public float yScale;
	public float time;
	public bool ScaleToFlag;
	public bool ScaleByFlag;
	public bool ScaleToOnceFlag;
	
	// Use this for initialization
	void Start () {
			
		// OnEnable runs before Start on first activation, so both issue this tween at that point.
		if(ScaleByFlag)
		{
			iTween.ScaleBy(gameObject,iTween.Hash("x",xScale,"y",yScale,"time",time,"easeType",iTween.EaseType.linear,"loopType",iTween.LoopType.pingPong));
		}
		else if(ScaleToOnceFlag)
		{
			iTween.ScaleTo(gameObject,iTween.Hash("x",xScale,"y",yScale,"time",time,"easeType",iTween.EaseType.linear));
		}
		else
		{
			// This is the default branch: with neither ScaleByFlag nor ScaleToOnceFlag set, the
			// object pulses to (xScale, yScale) and back.
			iTween.ScaleTo(gameObject,iTween.Hash("x",xScale,"y",yScale,"time",time,"easeType",iTween.EaseType.linear,"loopType",iTween.LoopType.pingPong));
		}
	}
	
	void OnEnable()
	{
		if(ScaleByFlag)
		{
			iTween.ScaleBy(gameObject,iTween.Hash("x",xScale,"y",yScale,"time",time,"easeType",iTween.EaseType.linear,"loopType",iTween.LoopType.pingPong));
		}
		else if(ScaleToOnceFlag)
		{
			iTween.ScaleTo(gameObject,iTween.Hash("x",xScale,"y",yScale,"time",time,"easeType",iTween.EaseType.linear));
		}
		else
		{
			iTween.ScaleTo(gameObject,iTween.Hash("x",xScale,"y",yScale,"time",time,"easeType",iTween.EaseType.linear,"loopType",iTween.LoopType.pingPong));
		}
	}
}
