using UnityEngine;

/// <summary>
/// Holds the bone check-up scene's objects for BCUAnimationMethods, and brings in its tools one at
/// a time.
/// </summary>
public class BoneCheckUpScene : MonoBehaviour
{
    public GameObject gel;
    public GameObject picker;
    public GameObject gelBottle;
    public GameObject pickerDrag;
    public GameObject Balloons;
    public GameObject nextButton;
    public GameObject[] gpTools;
    int toolCount;

    /// <summary>
    /// Shows the next of gpTools and slides it onto the screen.
    /// </summary>
    public void callShowNextTool()
    {
        gpTools[toolCount].SetActive(true);
        iTween.MoveTo(gpTools[toolCount], iTween.Hash("x", 2.3f, "time", 0.7f, "easetype", iTween.EaseType.linear));
        toolCount++;
    }
}
