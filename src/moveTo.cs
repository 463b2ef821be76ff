/*
 * Starts one iTween move picked by flags, making the same choice in Start and OnEnable: a one-off
 * or looping MoveBy offset, or a one-off or looping MoveTo target, where freezYpos or freezXpos
 * pins one axis. OnEnable can first reset the local position to (CustomXPos, CustomYPos). After
 * the chosen move it may also slide the object off screen to x -10 or x 5 over one second. Because
 * OnEnable runs before Start on first activation, both issue their tweens then.
 */
using UnityEngine;

public class moveTo : MonoBehaviour {
	
	/// <summary>
	/// A local position applied at each enable when setCustomStartingPosition is set, with z forced
	/// to 0.
	/// </summary>
	public float CustomXPos;
	public float CustomYPos;
	/// <summary>
	/// An offset for the MoveBy modes and a world target for the MoveTo modes.
	/// </summary>
	public float xPos;
	public float yPos;
	public float time;
	public bool setCustomStartingPosition;
	public bool freezYpos;
	public bool freezXpos;
	public bool MoveToFlag;
	public bool MoveByFlag;
	/// <summary>
	/// Checked only in OnEnable, after and apart from the move flags.
	/// </summary>
	public bool MoveOutOfScreen;
	public bool MoveOutOfScreenRight;
	public bool MoveByFlagInLoop;
	public bool MoveToFlagInLoop;
	
	// Use this for initialization
	void Start () {
		
		// Priority is MoveByFlag, then MoveByFlagInLoop, then MoveToFlagInLoop, then MoveToFlag.
		// Within each, freezYpos beats freezXpos, so with both set only y is pinned.
		if(MoveByFlag)
		{
			if(freezYpos)
			{
				// A y offset of 0 keeps the height: from (1, 2) with xPos 3, the object ends at
				// (4, 2).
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
				// pingPong runs the offset forward, then back, and repeats.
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
				// For MoveTo, an axis is pinned by passing its current world coordinate as the
				// target, read when this call is made.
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
		else if(MoveToFlag)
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
	}
	
	void OnEnable()
	{
		if(setCustomStartingPosition)
		{
			// Set before the tweens, so the freeze modes and the off-screen moves read this reset
			// spot as the coordinate they keep.
			gameObject.transform.localPosition = new Vector3(CustomXPos, CustomYPos, 0);
		}
		if(MoveByFlag)
		{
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
		else if(MoveToFlag)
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
		
		if(MoveOutOfScreen)
		{
			// Slides left to world x -10 over one second, keeping the current height; the right
			// variant below goes to x 5.
			iTween.MoveTo(gameObject,iTween.Hash("x",-10.0F,"y",gameObject.transform.position.y,"time",1.0F,"easeType",iTween.EaseType.linear));
		}
		
		if(MoveOutOfScreenRight)
		{
			iTween.MoveTo(gameObject,iTween.Hash("x",5.0F,"y",gameObject.transform.position.y,"time",1.0F,"easeType",iTween.EaseType.linear));
		}
	}
	
}
