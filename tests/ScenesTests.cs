/*
 * Drives each scene's controller script through its startup and buttons, and checks which scene it
 * asks for, which events it logs and which links it opens. Each test opens a scene with
 * Host.NewScene and attaches the script to a new object. It then wires the fields the script reads
 * and, except for the final scene, runs one frame so startup happens before any check.
 * PlayerPreFX, GameManager.Instance and DMAD.Instance hold state between tests, so the tests set
 * the values they depend on and put characterID back after use.
 */
using UnityEngine;
using Xunit;
using static Scene;

public class ScenesTests
{
    [Fact]
    public void PrivacyPolicyShowsUntilAcceptedThenIsPassedOver()
    {
        // The stored acceptance is cleared so the first run must show the panel. The second run
        // does not reset it, so it relies on AcceptPolicy having stored the acceptance.
        PlayerPreFX.SetBool("ACCEPT_POLICY", false);
        Host.NewScene(0);
        var policy = new GameObject().AddComponent<PrivacyPolicyScript>();
        policy.Panel = Obj();
        // One frame runs the script's startup, which makes the show-or-skip decision before the
        // asserts read the panel.
        Host.Frame();
        Assert.True(policy.Panel.activeSelf);
        Assert.Null(Host.SceneAsked);
        policy.readMore();
        Assert.Equal("http://www.taldefen.com/privacy-policy/", Host.UrlsOpened[0]);
        policy.AcceptPolicy();
        Assert.Equal(1, Host.SceneAsked);

        // A fresh scene is expected to have no scene request, as the first half checks. So the 1
        // asserted below must come from the second script skipping the panel by itself.
        Host.NewScene(0);
        policy = new GameObject().AddComponent<PrivacyPolicyScript>();
        policy.Panel = Obj();
        Host.Frame();
        Assert.False(policy.Panel.activeSelf);
        Assert.Equal(1, Host.SceneAsked);
    }
}

public class SceneControllerTests
{
    /// <summary>
    /// The scene is opened before the component is added, so the script starts inside the scene
    /// index the test names.
    /// </summary>
    static T Controller<T>(int scene) where T : MonoBehaviour
    {
        Host.NewScene(scene);
        return new GameObject().AddComponent<T>();
    }

    /// <summary>
    /// Reads the newest logged event, so it assumes the frame before it logged at least one.
    /// </summary>
    static string LastEvent => DMAD.Instance.LoggedEvents[DMAD.Instance.LoggedEvents.Count - 1];

    [Fact]
    public void RateUsShowsOnEveryThirdStart()
    {
        // The counter is static and shared, so it is zeroed before counting starts.
        GameManager.Instance.RateUsCounter = 0;
        for (int start = 1; start <= 3; start++)
        {
            var rate = Controller<RateUsScript>(2);
            rate.rateUsDialog = Obj();
            Host.Frame();
            // Trace: start 1 leaves the counter at 1 with the dialog hidden, and start 2 leaves it
            // at 2. Start 3 shows the dialog and the counter goes back to 0.
            Assert.Equal(start == 3, rate.rateUsDialog.activeSelf);
            Assert.Equal(start == 3 ? 0 : start, GameManager.Instance.RateUsCounter);
            if (start == 3)
            {
                rate.rateUs();
                Assert.False(rate.rateUsDialog.activeSelf);
                // The link is compared with ShowRateUs's own return value rather than a fixed
                // string.
                Assert.Equal(DMAD.Instance.ShowRateUs(), Host.UrlsOpened[0]);
                rate.rateUsDialog.SetActive(true);
                rate.ClosePopUp();
                Assert.False(rate.rateUsDialog.activeSelf);
            }
        }
    }

    [Fact]
    public void SplashStoryBringsInThePatientAndNavigates()
    {
        // Set before the frame so startup picks patient 1, and reset right after so later tests
        // see 0.
        GameManager.Instance.characterID = 1;
        var story = Controller<SplashStory>(3);
        story.Characters = Obj();
        Obj(parent: story.Characters, active: false);
        Obj(parent: story.Characters, active: false);
        story.Doctor = Obj(8, 0);
        story.Glass = Obj(-8, 0);
        story.Next = Obj(8, -3);
        Host.Frame();
        GameManager.Instance.characterID = 0;
        Assert.Equal("Scene_2_2_3", LastEvent);
        Assert.True(story.Characters.transform.GetChild(1).gameObject.activeSelf);
        Assert.False(story.Characters.transform.GetChild(0).gameObject.activeSelf);
        // The Doctor starts at x 8 and the Glass at x -8. After one second each must have reached
        // its resting spot, to two decimals.
        Host.Run(1);
        At(story.Doctor, 1.36f, 0);
        At(story.Glass, -1.05f, 0);
        // The Next button appears only in the second second, sliding in from x 8 to 2.54.
        Host.Run(1);
        At(story.Next, 2.54f, -3);
        story.NextButton();
        Assert.Equal(4, Host.SceneAsked);
        story.BackButton();
        Assert.Equal(2, Host.SceneAsked);
    }

    [Fact]
    public void CleaningMainShowsLoadingAndItsButtonsGoToScenes3And5()
    {
        var main = Controller<CleaningMain>(4);
        main.lodingImage = Obj(active: false);
        main.backButtonPopup = Obj();
        Host.Frame();
        Assert.True(main.lodingImage.activeSelf);
        // Escape is expected to hide the back-button popup, which starts active.
        Host.PressKey(KeyCode.Escape);
        Assert.False(main.backButtonPopup.activeSelf);
        main.BackButton();
        Assert.Equal(3, Host.SceneAsked);
        main.onNextClick();
        Assert.Equal(5, Host.SceneAsked);
    }

    [Fact]
    public void CleaningAndOperationScenesLogThemselvesAndGoToTheirNeighbours()
    {
        // Each controller gets its own fresh scene, so the events it logs and the scenes it asks
        // for are read against that scene alone.
        var cleaning = Controller<CleaningScene>(5);
        Host.Frame();
        Assert.Equal("Scene_2_1_5", LastEvent);
        cleaning.onNextClick();
        Assert.Equal(6, Host.SceneAsked);
        cleaning.onBackClick();
        Assert.Equal(4, Host.SceneAsked);

        var operation = Controller<OperationMain>(6);
        Host.Frame();
        Assert.Equal("Scene_2_1_6", LastEvent);
        operation.onNextClick();
        Assert.Equal(7, Host.SceneAsked);
        operation.BackButton();
        Assert.Equal(5, Host.SceneAsked);
    }

    [Fact]
    public void BoneSceneLogsThroughItsOtherNameAndClosesThePopupOnEscape()
    {
        var bone = Controller<BoneSceneScript>(7);
        bone.backbuttonPopup = Obj();
        Host.Frame();
        Assert.Equal("Scene_2_1_7", LastEvent);
        Host.PressKey(KeyCode.Escape);
        Assert.False(bone.backbuttonPopup.activeSelf);
        bone.onNextClick();
        Assert.Equal(8, Host.SceneAsked);
        bone.BackButton();
        Assert.Equal(6, Host.SceneAsked);
    }

    [Fact]
    public void StitchSceneBringsTheNeedleOnceBothScalpelsAreOut()
    {
        // The sound sources start disabled, so each enabled check below proves a button turned its
        // sound on.
        var stitch = Controller<StitchScene>(8);
        stitch.backbuttonPopup = Obj();
        stitch.StarParticles = Obj(active: false);
        stitch.Point1 = Obj();
        stitch.Point2 = Obj();
        stitch.Needel = Obj(8, -3, active: false);
        stitch.Wound = Obj();
        stitch.Wound.AddComponent<Animator>().enabled = false;
        stitch.Wound.AddComponent<AudioSource>().enabled = false;
        stitch.Scalpel1 = Obj(1, 0);
        stitch.Scalpel1.AddComponent<AudioSource>().enabled = false;
        stitch.Scalpel2 = Obj(-1, 0);
        stitch.Scalpel2.AddComponent<AudioSource>().enabled = false;
        Host.Frame();
        Assert.Equal("Scene_2_1_8", LastEvent);
        stitch.Button1();
        // In one second Scalpel1 moves from x 1 to 6 and its point hides, but the Needel must stay
        // hidden while Scalpel2 is still in.
        Host.Run(1);
        At(stitch.Scalpel1, 6, 0);
        Assert.False(stitch.Point1.activeSelf);
        Assert.True(stitch.Scalpel1.GetComponent<AudioSource>().enabled);
        Assert.False(stitch.Needel.activeSelf);
        stitch.Button2();
        // Only once both scalpels are out do the wound animation, the sounds and the stars start,
        // and the Needel slides from x 8 to 2.43.
        Host.Run(1);
        At(stitch.Scalpel2, -6, 0);
        Assert.False(stitch.Point2.activeSelf);
        Assert.True(stitch.Scalpel2.GetComponent<AudioSource>().enabled);
        Assert.True(stitch.Wound.GetComponent<Animator>().enabled);
        Assert.True(stitch.Wound.GetComponent<AudioSource>().enabled);
        Assert.True(stitch.StarParticles.activeSelf);
        At(stitch.Needel, 2.43f, -3);
        Assert.Equal(3, stitch.count);
        Host.PressKey(KeyCode.Escape);
        Assert.False(stitch.backbuttonPopup.activeSelf);
    }

    [Fact]
    public void LastSceneShowsThePatientAndOffersTheWayOn()
    {
        // As in the splash story, patient 1 is chosen for the frame and the static value is reset
        // straight after.
        GameManager.Instance.characterID = 1;
        var last = Controller<LastScene>(9);
        last.characters = Obj();
        Obj(parent: last.characters, active: false);
        Obj(parent: last.characters, active: false);
        last.NextSurgeryPopUp = Obj(active: false);
        Host.Frame();
        GameManager.Instance.characterID = 0;
        Assert.True(last.characters.transform.GetChild(1).gameObject.activeSelf);
        Assert.Equal("Scene_2_2_9", LastEvent);
        last.MoreFun();
        last.RateUs();
        // Comparing the whole list checks that the two links were opened in this order and that no
        // others were.
        Assert.Equal(new[] { DMAD.Instance.ShowMoreFun(), DMAD.Instance.ShowRateUs() }, Host.UrlsOpened);
        last.NextPatient();
        Assert.True(last.NextSurgeryPopUp.activeSelf);
        Host.PressKey(KeyCode.Escape);
        Assert.False(last.NextSurgeryPopUp.activeSelf);
        last.Home();
        // Home asks for a scene by name, while the other buttons ask by index, so SceneAsked is
        // compared against either form.
        Assert.Equal("MainMenu", Host.SceneAsked);
        last.Yes();
        Assert.True(GameManager.Instance.IsHome);
        Assert.Equal(2, Host.SceneAsked);
    }

    [Fact]
    public void FinalSceneButtonsGoToTheirScenes()
    {
        // No frame is run, so these buttons must work without the script's startup.
        var final = Controller<FinalScene>(10);
        final.NextPatient();
        Assert.Equal(2, Host.SceneAsked);
        final.backButton();
        Assert.Equal(7, Host.SceneAsked);
        final.Home();
        Assert.Equal(1, Host.SceneAsked);
        final.Replay();
        Assert.Equal(3, Host.SceneAsked);
    }
}
