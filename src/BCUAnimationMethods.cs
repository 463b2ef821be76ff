/*
 * Scene actions with no parameters, each switching objects on or off, playing a sound or setting
 * flags on objects reached through CheckUpScene_Objects. That field must be assigned in the scene
 * before any method runs, because every non-empty method reads it without a null check.
 */
using UnityEngine;

public class BCUAnimationMethods : MonoBehaviour {
    public BoneCheckUpScene CheckUpScene_Objects;
    // Use this for initialization
    void Start () {
		
	}
    public void cottonIsColliding()
    {
        CheckUpScene_Objects.gel.SetActive(true);
    }
    public void changeCottonImage()
    {
        CheckUpScene_Objects.picker.GetComponent<tk2dSprite>().SetSprite("picker3");
        // Turning off the bottle's moveTo freezes it where it is until PickerIsInTray turns the
        // component back on.
        CheckUpScene_Objects.gelBottle.GetComponent<moveTo>().enabled = false;

    }
    public void PickerIsInTray()
    {
        CheckUpScene_Objects.picker.SetActive(false);
        CheckUpScene_Objects.pickerDrag.SetActive(true);
        // The flag is set before the component is enabled, so when the mover resumes it heads off
        // screen instead of to its earlier target.
        CheckUpScene_Objects.gelBottle.GetComponent<moveTo>().MoveOutOfScreen = true;
        CheckUpScene_Objects.gelBottle.GetComponent<moveTo>().enabled = true;

    }
    public void StopRubSound()
    {
        // FadingIn is cleared along with FadingOut being set, so the gel's fader fades out instead
        // of having both directions active.
        CheckUpScene_Objects.gel.GetComponent<FadeInOut>().FadingIn = false;
        CheckUpScene_Objects.gel.GetComponent<FadeInOut>().FadingOut = true;
    }
    public void MoveBackTeeth()
    { 
        // Needs gpTools to have at least three entries, with an AudioSource on the third.
        CheckUpScene_Objects.gpTools[2].GetComponent<AudioSource>().Play();
   
    }
    public void ShowSkinLayerAfterCut()
    {

    }
    public void ShowDrillHole()
    {
       
    }
    public void ShowNextTool()
    {
        CheckUpScene_Objects.callShowNextTool();

    }
    public void ShowNextBtn()
    {
        // The balloons and the next button are shown together at the end of the sequence.
        CheckUpScene_Objects.Balloons.SetActive(true);
        CheckUpScene_Objects.nextButton.SetActive(true);
    }
}
