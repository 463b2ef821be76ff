/*
 * Fades a tk2dSprite's alpha by alphaRate each frame, in from 0 or out from 1, then disables
 * itself. Start and OnEnable both reset the starting alpha, so every enable restarts the fade.
 * FadingIn wins if both flags are set, and finishing clears the flag, so a later enable does
 * nothing until a flag is set again.
 */
using UnityEngine;

public class FadeInOut : MonoBehaviour {

	public bool FadingOut;
	public bool FadingIn;
	public float alphaRate;
	// Use this for initialization
	void Start () {
	
		if(FadingIn)
		{
			gameObject.GetComponent<tk2dSprite>().color = new Color(gameObject.GetComponent<tk2dSprite>().color.r, gameObject.GetComponent<tk2dSprite>().color.g, gameObject.GetComponent<tk2dSprite>().color.b, 0);		
		}
		else if(FadingOut)
		{
			gameObject.GetComponent<tk2dSprite>().color = new Color(gameObject.GetComponent<tk2dSprite>().color.r, gameObject.GetComponent<tk2dSprite>().color.g, gameObject.GetComponent<tk2dSprite>().color.b, 1);		
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	
		
		if(FadingIn)
		{
			// The whole Color is rebuilt because a field of a struct returned by a property can't
			// be assigned directly. The step is per frame, not per second, so alphaRate 0.02 needs
			// 50 frames at any frame rate.
			gameObject.GetComponent<tk2dSprite>().color = new Color(gameObject.GetComponent<tk2dSprite>().color.r, gameObject.GetComponent<tk2dSprite>().color.g, gameObject.GetComponent<tk2dSprite>().color.b, gameObject.GetComponent<tk2dSprite>().color.a + alphaRate);		
			// Uses >= because the steps need not land on 1: a rate of 0.3 gives 0, 0.3, 0.6, 0.9,
			// 1.2 and stops there.
			if(gameObject.GetComponent<tk2dSprite>().color.a >= 1)
			{
				
				gameObject.GetComponent<FadeInOut>().enabled = false;
				FadingIn = false;
			}
		}
		else if(FadingOut)
		{
			gameObject.GetComponent<tk2dSprite>().color = new Color(gameObject.GetComponent<tk2dSprite>().color.r, gameObject.GetComponent<tk2dSprite>().color.g, gameObject.GetComponent<tk2dSprite>().color.b, gameObject.GetComponent<tk2dSprite>().color.a - alphaRate);	
			if(gameObject.GetComponent<tk2dSprite>().color.a <= 0)
			{
				gameObject.GetComponent<FadeInOut>().enabled = false;
				FadingOut = false;
			}
		}
	}
	
	void OnEnable()
	{
		if(FadingIn)
		{
			gameObject.GetComponent<tk2dSprite>().color = new Color(gameObject.GetComponent<tk2dSprite>().color.r, gameObject.GetComponent<tk2dSprite>().color.g, gameObject.GetComponent<tk2dSprite>().color.b, 0);		
		}
		else if(FadingOut)
		{
			gameObject.GetComponent<tk2dSprite>().color = new Color(gameObject.GetComponent<tk2dSprite>().color.r, gameObject.GetComponent<tk2dSprite>().color.g, gameObject.GetComponent<tk2dSprite>().color.b, 1);		
		}

	}
}
