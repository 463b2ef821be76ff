/*
 * Drives the check-up stage's tools through whole gestures. Each test places one tool, wires its
 * scene objects as placeholders (mostly inactive, with incoming tools parked at x = 8), then
 * presses, drags, moves and releases through Host. It checks which objects show, where tweens
 * leave them and how full the bar gets. XrayScene is the shared setup for the two X-ray tests.
 * Each hand-over is checked by the next tool arriving at its resting x while keeping its own y.
 */
using UnityEngine;
using Xunit;
using static Scene;

public class CheckUpTests
{
    /// <summary>
    /// Opens scene 4 with the X-ray tool at (5, -3.15). The point and machine sit inactive at (-1,
    /// 0), the machine at half scale with an AudioSource, and the next tool waits at (6, -3). The
    /// one-second run lets the tool come in to rest at x = 2.37.
    /// </summary>
    static XrayScript XrayScene()
    {
        Host.NewScene(4);
        var xray = Tool<XrayScript>(5, -3.15f);
        xray.XrayPoint = Obj(-1, 0, active: false);
        xray.XrayMachine = Obj(-1, 0, active: false);
        xray.XrayMachine.AddComponent<AudioSource>();
        xray.XrayMachine.transform.localScale = new Vector3(0.5f, 0.5f, 1);
        xray.NextTool = Obj(6, -3);
        xray.StarParticles = Obj(active: false);
        Host.Run(1);
        return xray;
    }

    [Fact]
    public void XrayDroppedOnItsPointRunsTheMachineThenBringsTheNextTool()
    {
        var xray = XrayScene();
        // The tool is first checked at rest. It is then dropped at (-1, 0.3), close to the point
        // at (-1, 0), which is expected to hide the tool and show the machine at once.
        At(xray.gameObject, 2.37f, -3.15f);
        Drag(xray.gameObject, -1, 0.3f);
        Assert.False(xray.gameObject.activeSelf);
        Assert.True(xray.XrayMachine.activeSelf);
        // After the drop: by 0.6 s the machine is at full scale 1. By 3.05 s the point and
        // particles are hidden. By 3.55 s the particles show and the machine is back at 0.5. By
        // 4.05 s the machine has left to x = -7 and the next tool is at x = 2.45.
        Host.Run(0.6f);
        Assert.Equal(1, xray.XrayMachine.transform.localScale.x, 3);
        Host.Run(2.45f);
        Assert.False(xray.XrayPoint.activeSelf);
        Assert.False(xray.StarParticles.activeSelf);
        Host.Run(0.5f);
        Assert.True(xray.StarParticles.activeSelf);
        Assert.Equal(0.5f, xray.XrayMachine.transform.localScale.x, 3);
        Host.Run(0.5f);
        At(xray.XrayMachine, -7, 0);
        At(xray.NextTool, 2.45f, -3);
    }

    [Fact]
    public void XrayLetGoShortOfThePointGoesBack()
    {
        var xray = XrayScene();
        // Released at (1, 2), away from the point, the tool is expected straight back at rest with
        // the point hidden and its ScaleTo pulse enabled.
        Drag(xray.gameObject, 1, 2);
        Host.Release();
        At(xray.gameObject, 2.37f, -3.15f);
        Assert.False(xray.XrayPoint.activeSelf);
        Assert.True(xray.GetComponent<ScaleTo>().enabled);
    }
}

public class CheckUpStepTests
{
    [Fact]
    public void LargeXrayMachineTappedShrinksAndBringsTheCottonTools()
    {
        // Tapping the machine at (0, 1): half a second later it is at half scale, the X-ray point
        // is hidden and particles show.
        Host.NewScene(4);
        var machine = Tool<XrayLargemachineSc>(0, 1);
        machine.XrayPoint = Obj();
        machine.StarParticles = Obj(active: false);
        machine.Picker = Obj(8, -3, active: false);
        machine.Bottel = Obj(8, -2, active: false);
        machine.Cotton = Obj(8, -1, active: false);
        // Cotton is cleared first so that the tap setting it can be seen.
        GameManager.Instance.Cotton = false;
        Host.Frame();
        Host.Press(new Vector3(0, 1));
        Host.Release();
        Host.Run(0.5f);
        Assert.Equal(0.5f, machine.transform.localScale.x, 3);
        Assert.False(machine.XrayPoint.activeSelf);
        Assert.True(machine.StarParticles.activeSelf);
        Assert.True(GameManager.Instance.Cotton);
        // Another half second moves the machine to x = -7 and brings picker, bottle and cotton to
        // x = 2.23, 1.88 and 1.52, each keeping its own y.
        Host.Run(0.5f);
        At(machine.gameObject, -7, 1);
        At(machine.Picker, 2.23f, -3);
        At(machine.Bottel, 1.88f, -2);
        At(machine.Cotton, 1.52f, -1);
    }

    [Fact]
    public void PickerTakesCottonDipsItAndRubsTheSpotWhole()
    {
        Host.NewScene(4);
        var picker = Tool<PickerScript>(2.21f, -4.01f);
        // Child 0 is the idle image with a looping iTween scale; children 1 and 2 start hidden.
        // Child 1 is expected to show once cotton is taken, and child 2 after the dip.
        var idle = Obj(2.21f, -4.01f, picker.gameObject);
        iTween.ScaleTo(idle, iTween.Hash("x", 1.1f, "y", 1.1f, "time", 0.5f, "looptype", iTween.LoopType.pingPong));
        Obj(2.21f, -4.01f, picker.gameObject, false);
        Obj(2.21f, -4.01f, picker.gameObject, false);
        picker.Mask = Sprite(0, 5, 1);
        picker.Pbar = Bar();
        picker.DetolPoint = Obj(active: false);
        picker.StarParticles = Obj(active: false);
        picker.Cotton = Obj(0, 2);
        picker.Bottel = Obj(-2, 2);
        // The bottle and cotton-effect colliders start off. The bottle collider is expected to
        // turn on only once the cotton is taken.
        picker.Bottel.GetComponent<BoxCollider>().enabled = false;
        picker.CottonEffect = Sprite(0, -1, 0);
        picker.CottonEffect.SetActive(false);
        picker.CottonEffect.GetComponent<BoxCollider>().enabled = false;
        picker.Injection = Obj(8, 0, active: false);
        Host.Frame();

        // The first drag goes to the bottle before any cotton is held, and only stops the idle
        // tween. Moving onto the cotton at (0, 2) takes it and hides the idle image. Moving back
        // to the bottle at (-2, 2) starts the animator. Release returns the tool home and restarts
        // the idle iTween.
        Drag(picker.gameObject, -2, 2);
        Assert.False(idle.GetComponent<iTween>().isRunning);
        Assert.False(picker.Bottel.GetComponent<BoxCollider>().enabled);
        Host.Move(new Vector3(0, 2));
        Assert.False(picker.Cotton.activeSelf);
        Assert.False(idle.activeSelf);
        Assert.True(picker.transform.GetChild(1).gameObject.activeSelf);
        Assert.True(picker.Bottel.GetComponent<BoxCollider>().enabled);
        Host.Move(new Vector3(-2, 2));
        Assert.True(picker.GetComponent<Animator>().enabled);
        Host.Release();
        Assert.True(idle.GetComponent<iTween>().isRunning);
        At(picker.gameObject, 2.21f, -4.01f);
        // Five seconds later child 2 shows and the bottle is gone. The picker waits at (-0.13,
        // -3.86) with the cotton effect, Detol point and bar showing.
        Host.Run(5);
        Assert.True(picker.transform.GetChild(2).gameObject.activeSelf);
        Assert.False(picker.Bottel.activeSelf);
        At(picker.gameObject, -0.1299f, -3.86f);
        Assert.True(picker.CottonEffect.activeSelf && picker.DetolPoint.activeSelf && picker.Pbar.activeSelf);

        // A long rub over the effect at (0, -1) brings its alpha to 1. The picker and bar then
        // hide and particles show, and 0.7 seconds later the injection is at (-0.24, 0).
        Drag(picker.gameObject, 0, -1, 120);
        Assert.Equal(1, picker.CottonEffect.GetComponent<tk2dSprite>().color.a, 1);
        Assert.False(picker.gameObject.activeSelf);
        Assert.False(picker.Pbar.activeSelf);
        Assert.True(picker.StarParticles.activeSelf);
        Host.Run(0.7f);
        At(picker.Injection, -0.24f, 0);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void PickerDragDipsThenWipesUntilTheBarIsFull(bool perfume)
    {
        // Scene 5 version: of three children only the first starts shown. PerfumeBottel may be
        // null, and the flow is expected to finish either way.
        Host.NewScene(5);
        var picker = Tool<PickerDrag>(2.04f, -3.58f);
        for (int i = 0; i < 3; i++)
            Obj(2.04f, -3.58f, picker.gameObject, i == 0);
        picker.Pbar = Bar();
        picker.DetolPoint = Obj(active: false);
        picker.StarParticles = Obj(active: false);
        picker.PerfumeBottel = perfume ? Obj(8, 0, active: false) : null;
        picker.Cotton = Obj(0, 2);
        picker.Bottel = Obj(-2, 2);
        picker.Bottel.GetComponent<BoxCollider>().enabled = false;
        picker.CottonEffect = Sprite(0, -1, 1);
        picker.CottonEffect.GetComponent<BoxCollider>().enabled = false;
        Host.Frame();

        Drag(picker.gameObject, 0, 2);
        Assert.False(picker.Cotton.activeSelf);
        Host.Move(new Vector3(-2, 2));
        Assert.True(picker.GetComponent<Animator>().enabled);
        Host.Release();
        // Three seconds after release the tool is home at (2.04, -3.58), the bar and point show,
        // and its animator is off again.
        Host.Run(3);
        At(picker.gameObject, 2.04f, -3.58f);
        Assert.True(picker.Pbar.activeSelf && picker.DetolPoint.activeSelf);
        Assert.False(picker.GetComponent<Animator>().enabled);

        Drag(picker.gameObject, 0, -1, 120);
        // The bar must reach at least 0.98 before the picker, bar and effect hide. When a perfume
        // bottle is set, it arrives at (1.88, 0) after 0.7 seconds.
        Assert.True(Fill(picker.Pbar) >= 0.98f);
        Assert.False(picker.gameObject.activeSelf || picker.Pbar.activeSelf || picker.CottonEffect.activeSelf);
        Assert.True(picker.StarParticles.activeSelf);
        Host.Run(0.7f);
        if (perfume)
            At(picker.PerfumeBottel, 1.88f, 0);
    }

    [Fact]
    public void CapTapOpensThePickerAndSprayFillsTheBar()
    {
        Host.NewScene(5);
        var bottle = Tool<BottelDrag>(2.34f, -3.51f);
        var cap = Obj(2.34f, 0).AddComponent<CapScaleUpdown>();
        // The cap and the bottle share one picker object, whose collider and ScaleTo start off.
        cap.Picker = bottle.Picker = Obj(8, -3);
        bottle.Picker.AddComponent<ScaleTo>().enabled = false;
        bottle.Picker.GetComponent<BoxCollider>().enabled = false;
        bottle.Pbar = Bar();
        bottle.SprayPoint = Obj(-1, 1, active: false);
        bottle.DrayerParticles = Obj(active: false);
        Host.Frame();
        // Tapping the cap at (2.34, 0) hides it and turns on the picker's collider and ScaleTo, so
        // the picker becomes usable only then.
        Host.Press(new Vector3(2.34f, 0));
        Host.Release();
        Assert.False(cap.gameObject.activeSelf);
        Assert.True(bottle.Picker.GetComponent<BoxCollider>().enabled && bottle.Picker.GetComponent<ScaleTo>().enabled);

        // Spraying over the point at (-1, 1) hides the bottle, bar and spray point. 0.7 seconds
        // later the picker is at (2.03, -3).
        Drag(bottle.gameObject, -1, 1, 110);
        Assert.False(bottle.gameObject.activeSelf || bottle.Pbar.activeSelf || bottle.SprayPoint.activeSelf);
        Host.Run(0.7f);
        At(bottle.Picker, 2.03f, -3);
    }

    [Fact]
    public void IceRubbedOnTheBumpBringsTheInjection()
    {
        Host.NewScene(5);
        var ice = Tool<IceCubeScript>(2.22f, -3.44f);
        ice.StarParticles = Obj(active: false);
        ice.IcePointer = Obj(active: false);
        ice.Injection = Obj(8, -3, active: false);
        ice.Pbar = Bar();
        ice.D8Effect = Sprite(0, 0, 1);
        Host.Frame();
        // Rubbing the ice over the bump effect at (0, 0) hides the ice, bar and effect together
        // and shows particles. The injection then arrives at (2, -3).
        Drag(ice.gameObject, 0, 0, 110);
        Assert.False(ice.gameObject.activeSelf || ice.Pbar.activeSelf || ice.D8Effect.activeSelf);
        Assert.True(ice.StarParticles.activeSelf);
        Host.Run(0.7f);
        At(ice.Injection, 2, -3);
    }

    [Fact]
    public void PickerCleaningCarriesThreePiecesToTheTrayInTurn()
    {
        Host.NewScene(5);
        var picker = Tool<PickerCleaning>(2.03f, -2.89f);
        Obj(2.03f, -2.89f, picker.gameObject);
        // Child 0 shows; child 1 is hidden with its collider off.
        Obj(2.03f, -2.89f, picker.gameObject, false).GetComponent<BoxCollider>().enabled = false;
        picker.StarParticles = Obj(active: false);
        picker.IceCubes = Obj(8, -3, active: false);
        // The tray at (-5, 2) holds three hidden slots, one per piece. Only the first piece's
        // collider starts on, so pieces must be taken in order.
        picker.Tray = Obj(-5, 2);
        for (int i = 0; i < 3; i++)
            Obj(-5, 2, picker.Tray, false);
        var pieces = new[] { picker.PickerStuff1 = Obj(0, -1), picker.PickerStuff2 = Obj(1, 1), picker.PickerStuff3 = Obj(-1, -1) };
        picker.PickerStuff2.GetComponent<BoxCollider>().enabled = false;
        picker.PickerStuff3.GetComponent<BoxCollider>().enabled = false;
        Host.Frame();

        // An early drag onto the second piece, whose collider is off, leaves it shown. Release
        // sends the tool back.
        Drag(picker.gameObject, 1, 1);
        Assert.True(picker.PickerStuff2.activeSelf);
        Host.Release();
        for (int i = 0; i < 3; i++)
        {
            var spot = pieces[i].transform.position;
            // Each round: press the tool, wait 0.7 s for the tray to reach (-1.78, 2), touch the
            // tray, fetch the piece and return. The piece hides, tray slot i shows and the next
            // piece's collider turns on.
            Host.Press(picker.transform.position);
            Host.Run(0.7f);
            At(picker.Tray, -1.78f, 2);
            Move(-1.78f, 2);
            Move(spot.x, spot.y);
            Assert.False(pieces[i].activeSelf);
            Move(-1.78f, 2);
            Assert.True(picker.Tray.transform.GetChild(i).gameObject.activeSelf);
            if (i < 2)
                Assert.True(pieces[i + 1].GetComponent<BoxCollider>().enabled);
            Host.Release();
        }
        // After the third piece the particles show and the picker hides. Three seconds later the
        // ice cubes are at (2.22, -3).
        Assert.True(picker.StarParticles.activeSelf);
        Assert.False(picker.gameObject.activeSelf);
        Host.Run(3);
        At(picker.IceCubes, 2.22f, -3);
    }

    [Fact]
    public void RedPickerWipesTheBloodAndLeaves()
    {
        Host.NewScene(5);
        var picker = Tool<PickerRed>(2.19f, -3.19f);
        Obj(2.19f, -3.19f, picker.gameObject, false);
        picker.Pbar = Bar();
        picker.BloodEffect = Sprite(0, 0, 1);
        Host.Frame();
        // After the rub and release, child 0 shows and the bar hides. 0.7 seconds later the tool
        // is at x = -7 and inactive.
        Drag(picker.gameObject, 0, 0, 110);
        Host.Release();
        Assert.True(picker.transform.GetChild(0).gameObject.activeSelf);
        Assert.False(picker.Pbar.activeSelf);
        Host.Run(0.7f);
        Assert.Equal(-7, picker.transform.position.x, 2);
        Assert.False(picker.gameObject.activeSelf);
    }

    [Fact]
    public void BoneCheckUpAnimationEventsActOnTheSceneObjects()
    {
        Host.NewScene(6);
        // Animation events are sent by name with SendMessage, and each one acts on the
        // BoneCheckUpScene objects.
        var events = new GameObject().AddComponent<BCUAnimationMethods>();
        var scene = events.CheckUpScene_Objects = new GameObject().AddComponent<BoneCheckUpScene>();
        scene.gel = Sprite(0, 0, 0);
        scene.gel.SetActive(false);
        // The gel starts hidden, with a FadeInOut fading in by 0.1 per frame.
        var fade = scene.gel.AddComponent<FadeInOut>();
        fade.FadingIn = true;
        fade.alphaRate = 0.1f;
        scene.picker = Obj();
        scene.picker.AddComponent<tk2dSprite>();
        scene.gelBottle = Obj(1, 1);
        scene.gelBottle.AddComponent<moveTo>();
        scene.pickerDrag = Obj(active: false);
        scene.Balloons = Obj(active: false);
        scene.nextButton = Obj(active: false);
        scene.gpTools = new[] { Obj(8, -3, active: false), Obj(8, -2, active: false), Obj(8, -1, active: false) };
        scene.gpTools[2].AddComponent<AudioSource>();
        Host.Frame();
        var go = events.gameObject;

        go.SendMessage("cottonIsColliding");
        Assert.True(scene.gel.activeSelf);
        // changeCottonImage is expected to set the picker sprite to picker3 and disable the gel
        // bottle's moveTo.
        go.SendMessage("changeCottonImage");
        Assert.Equal("picker3", scene.picker.GetComponent<tk2dSprite>().spriteName);
        Assert.False(scene.gelBottle.GetComponent<moveTo>().enabled);
        go.SendMessage("PickerIsInTray");
        Assert.False(scene.picker.activeSelf);
        Assert.True(scene.pickerDrag.activeSelf);
        // One second after PickerIsInTray, the gel bottle has left to x = -10.
        Host.Run(1);
        At(scene.gelBottle, -10, 1);
        // StopRubSound is expected to turn the gel fade from fading in to fading out.
        go.SendMessage("StopRubSound");
        Assert.True(fade.FadingOut && !fade.FadingIn);
        go.SendMessage("MoveBackTeeth");
        Assert.True(scene.gpTools[2].GetComponent<AudioSource>().isPlaying);
        // Each ShowNextTool call shows one more of gpTools: the first call shows only index 0.
        // Each shown tool slides in to x = 2.3, keeping its y.
        go.SendMessage("ShowNextTool");
        Assert.True(scene.gpTools[0].activeSelf);
        Assert.False(scene.gpTools[1].activeSelf);
        go.SendMessage("ShowNextTool");
        Host.Run(0.7f);
        At(scene.gpTools[0], 2.3f, -3);
        At(scene.gpTools[1], 2.3f, -2);
        // ShowNextBtn shows the balloons and the next button together.
        go.SendMessage("ShowNextBtn");
        Assert.True(scene.Balloons.activeSelf && scene.nextButton.activeSelf);
    }
}
