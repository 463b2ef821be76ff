/*
 * Starts one iTween scale animation picked by flags: a looping ScaleBy, a one-off ScaleTo with an
 * optional completion callback, or a looping ScaleTo. The same animation starts again each time
 * the object is re-enabled.
 */
using UnityEngine;

public class ScaleUpDownNew : MonoBehaviour {
	
	public float xScale;
	public float yScale;
	public float time;
	public bool ScaleToFlag;
	public bool ScaleByFlag;
	public bool ScaleToOnceFlag;
	public bool callFuncOnEnd;
	public string targetFunction;
	public GameObject targetObject;
	/// <summary>
	/// OnEnable runs before Start on first activation; this flag stops that first OnEnable from
	/// starting a second tween.
	/// </summary>
	bool startActivated = false;
	
	// Use this for initialization
	void Start () {
			
		// The checks run in order, so ScaleByFlag with callFuncOnEnd set falls through to the
		// ScaleTo branches, and ScaleToFlag is used only when no earlier case matched.
		if(ScaleByFlag && !callFuncOnEnd)
		{
			// ScaleBy multiplies the scale: xScale 1.2 from scale 1 grows to 1.2 and ping-pongs
			// back.
			iTween.ScaleBy(gameObject,iTween.Hash("x",xScale,"y",yScale,"time",time,"easeType",iTween.EaseType.linear,"loopType",iTween.LoopType.pingPong));
		}
		else if(ScaleToOnceFlag && !callFuncOnEnd)
		{
			iTween.ScaleTo(gameObject,iTween.Hash("x",xScale,"y",yScale,"time",time,"easeType",iTween.EaseType.linear));
		}else if(ScaleToOnceFlag && callFuncOnEnd)
		{
			iTween.ScaleTo(gameObject,iTween.Hash("x",xScale,"y",yScale,"time",time,"easeType",iTween.EaseType.linear,"oncompletetarget", gameObject, "oncomplete", "CallTargetFunctionST"));
		}
		else if(ScaleToFlag)
		{
			iTween.ScaleTo(gameObject,iTween.Hash("x",xScale,"y",yScale,"time",time,"easeType",iTween.EaseType.linear,"loopType",iTween.LoopType.pingPong));
		}
		
		startActivated = true;
	}
	
	void OnEnable()
	{
		if(startActivated)
		{
			if(ScaleByFlag && !callFuncOnEnd)
			{
				iTween.ScaleBy(gameObject,iTween.Hash("x",xScale,"y",yScale,"time",time,"easeType",iTween.EaseType.linear,"loopType",iTween.LoopType.pingPong));
			}
			else if(ScaleToOnceFlag && !callFuncOnEnd)
			{
				iTween.ScaleTo(gameObject,iTween.Hash("x",xScale,"y",yScale,"time",time,"easeType",iTween.EaseType.linear));
			}else if(ScaleToOnceFlag && callFuncOnEnd)
			{
				iTween.ScaleTo(gameObject,iTween.Hash("x",xScale,"y",yScale,"time",time,"easeType",iTween.EaseType.linear,"oncompletetarget", gameObject, "oncomplete", "CallTargetFunctionST"));
			}
			else if(ScaleToFlag)
			{
				iTween.ScaleTo(gameObject,iTween.Hash("x",xScale,"y",yScale,"time",time,"easeType",iTween.EaseType.linear,"loopType",iTween.LoopType.pingPong));
			}
		}
	}
	
	/// <summary>
	/// Reached through the oncomplete name; SendMessage calls targetFunction on every script of
	/// targetObject.
	/// </summary>
	void CallTargetFunctionST()
	{
		Debug.Log("CallingFunction");
		targetObject.SendMessage(targetFunction);
	}
}
