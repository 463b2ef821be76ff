/*
 * Start picks one iTween move from flags: a one-off or looping MoveBy offset, or a MoveTo target,
 * with freezYpos or freezXpos pinning an axis. When callFuncOnEnd is set, the one-off moves end by
 * calling CallTargetFunctionMT, which sends targetFunction to targetObject. OnEnable does not
 * repeat those moves. It only resets the local position to (CustomXPos, CustomYPos, 1) when asked,
 * and may slide the object off screen to x -10 or x 5 over one second, with the same optional
 * callback.
 */
using UnityEngine;

public class moveToNew : MonoBehaviour {
	
	public float CustomXPos;
	public float CustomYPos;
	public float xPos;
	public float yPos;
	public float time;
	public bool setCustomStartingPosition;
	public bool freezYpos;
	public bool freezXpos;
	public bool MoveToFlag;
	public bool MoveByFlag;
	public bool MoveOutOfScreen;
	public bool MoveOutOfScreenRight;
	public bool MoveByFlagInLoop;
	public bool MoveToFlagInLoop;
	/// <summary>
	/// Only the one-off moves and the off-screen moves take a completion callback; looping moves
	/// never report an end.
	/// </summary>
	public bool callFuncOnEnd;
	public string targetFunction;
	public GameObject targetObject;
	
	
	// Use this for initialization
	void Start () {
		
		// The checks run in order, so MoveByFlag with callFuncOnEnd is reached only when neither
		// loop flag is set. For example, MoveByFlag, callFuncOnEnd and MoveToFlagInLoop together
		// give a looping MoveTo with no callback.
		if(MoveByFlag && !callFuncOnEnd)
		{
			// freezYpos beats freezXpos, so with both set only y is pinned; a y offset of 0 keeps
			// the height.
			if(freezYpos)
			{
				iTween.MoveBy(gameObject,iTween.Hash("x",xPos,"y",0,"time",time,"easeType",iTween.EaseType.linear));
			}
			else if(freezXpos)
			{
				iTween.MoveBy(gameObject,iTween.Hash("x",0,"y",yPos,"time",time,"easeType",iTween.EaseType.linear));
			}
			else
			{
				iTween.MoveBy(gameObject,iTween.Hash("x",xPos,"y",yPos,"time",time,"easeType",iTween.EaseType.linear));
			}
		}
		else if(MoveByFlagInLoop)
		{
			if(freezYpos)
			{
				iTween.MoveBy(gameObject,iTween.Hash("x",xPos,"y",0,"time",time,"easeType",iTween.EaseType.linear,"loopType",iTween.LoopType.pingPong));
			}
			else if(freezXpos)
			{
				iTween.MoveBy(gameObject,iTween.Hash("x",0,"y",yPos,"time",time,"easeType",iTween.EaseType.linear,"loopType",iTween.LoopType.pingPong));
			}
			else
			{
				iTween.MoveBy(gameObject,iTween.Hash("x",xPos,"y",yPos,"time",time,"easeType",iTween.EaseType.linear,"loopType",iTween.LoopType.pingPong));
			}
		}
		else if(MoveToFlagInLoop)
		{
			if(freezYpos)
			{
				// Passing the current world y as the target pins that axis; pingPong then moves to
				// the target and back, repeatedly.
				iTween.MoveTo(gameObject,iTween.Hash("x",xPos,"y",gameObject.transform.position.y,"time",time,"easeType",iTween.EaseType.linear,"loopType",iTween.LoopType.pingPong));
			}
			else if(freezXpos)
			{
				iTween.MoveTo(gameObject,iTween.Hash("x",gameObject.transform.position.x,"y",yPos,"time",time,"easeType",iTween.EaseType.linear,"loopType",iTween.LoopType.pingPong));
			}
			else
			{
				iTween.MoveTo(gameObject,iTween.Hash("x",xPos,"y",yPos,"time",time,"easeType",iTween.EaseType.linear,"loopType",iTween.LoopType.pingPong));
			}
		}
		else if(MoveToFlag && !callFuncOnEnd)
		{
			if(freezYpos)
			{
				iTween.MoveTo(gameObject,iTween.Hash("x",xPos,"y",gameObject.transform.position.y,"time",time,"easeType",iTween.EaseType.linear));
			}
			else if(freezXpos)
			{
				iTween.MoveTo(gameObject,iTween.Hash("x",gameObject.transform.position.x,"y",yPos,"time",time,"easeType",iTween.EaseType.linear));
			}
			else
			{
				iTween.MoveTo(gameObject,iTween.Hash("x",xPos,"y",yPos,"time",time,"easeType",iTween.EaseType.linear));
			}
		}
		else if(MoveByFlag && callFuncOnEnd)
		{
			if(freezYpos)
			{
				// oncompletetarget points iTween at this object, so CallTargetFunctionMT runs once
				// the move ends.
				iTween.MoveBy(gameObject,iTween.Hash("x",xPos,"y",0,"time",time,"easeType",iTween.EaseType.linear,"oncompletetarget", gameObject, "oncomplete", "CallTargetFunctionMT"));
			}
			else if(freezXpos)
			{
				iTween.MoveBy(gameObject,iTween.Hash("x",0,"y",yPos,"time",time,"easeType",iTween.EaseType.linear,"oncompletetarget", gameObject, "oncomplete", "CallTargetFunctionMT"));
			}
			else
			{
				iTween.MoveBy(gameObject,iTween.Hash("x",xPos,"y",yPos,"time",time,"easeType",iTween.EaseType.linear,"oncompletetarget", gameObject, "oncomplete", "CallTargetFunctionMT"));
			}
		}
		else if(MoveToFlag && callFuncOnEnd)
		{
			if(freezYpos)
			{
				iTween.MoveTo(gameObject,iTween.Hash("x",xPos,"y",gameObject.transform.position.y,"time",time,"easeType",iTween.EaseType.linear,"oncompletetarget", gameObject, "oncomplete", "CallTargetFunctionMT"));
			}
			else if(freezXpos)
			{
				iTween.MoveTo(gameObject,iTween.Hash("x",gameObject.transform.position.x,"y",yPos,"time",time,"easeType",iTween.EaseType.linear,"oncompletetarget", gameObject, "oncomplete", "CallTargetFunctionMT"));
			}
			else
			{
				iTween.MoveTo(gameObject,iTween.Hash("x",xPos,"y",yPos,"time",time,"easeType",iTween.EaseType.linear,"oncompletetarget", gameObject, "oncomplete", "CallTargetFunctionMT"));
			}
		}
	}
	
	void OnEnable()
	{
		if(setCustomStartingPosition)
		{
			// Set before the off-screen moves, so the y they keep is read from this reset spot; z
			// is 1 here.
			gameObject.transform.localPosition = new Vector3(CustomXPos, CustomYPos, 1);
		}
		
		// Only one off-screen move runs per enable, and left wins when both flags are set.
		if(MoveOutOfScreen && !callFuncOnEnd)
		{
			iTween.MoveTo(gameObject,iTween.Hash("x",-10.0F,"y",gameObject.transform.position.y,"time",1.0F,"easeType",iTween.EaseType.linear));
		}
		else if(MoveOutOfScreenRight && !callFuncOnEnd)
		{
			iTween.MoveTo(gameObject,iTween.Hash("x",5.0F,"y",gameObject.transform.position.y,"time",1.0F,"easeType",iTween.EaseType.linear));
		}
		else if(MoveOutOfScreen && callFuncOnEnd)
		{
			iTween.MoveTo(gameObject,iTween.Hash("x",-10.0F,"y",gameObject.transform.position.y,"time",1.0F,"easeType",iTween.EaseType.linear,"oncompletetarget", gameObject, "oncomplete", "CallTargetFunctionMT"));
		}
		else if(MoveOutOfScreenRight && callFuncOnEnd)
		{
			iTween.MoveTo(gameObject,iTween.Hash("x",5.0F,"y",gameObject.transform.position.y,"time",1.0F,"easeType",iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "CallTargetFunctionMT"));
		}
		
	}
	
	public void CallTargetFunctionMT()
	{
		// targetObject and targetFunction must be set whenever callFuncOnEnd is; SendMessage calls
		// the named method on every script of targetObject.
		targetObject.SendMessage(targetFunction);
	}
}
