/*
 * Exercises the game's tween and animation components in small scenes. Each test builds a fresh
 * scene, puts one component on an object at (1, 1), then advances frames or seconds through Host.
 * It checks scale, position, alpha or zoom against expected numbers. Animated, ScaleAfter and
 * Frames are the shared steps: build, advance then read, or read once per frame. Timed tweens are
 * compared to two decimals, while components that step once per frame are compared exactly.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Scene;

public class AnimationTests
{
    /// <summary>
    /// Opens scene 2 and returns a new T on an object made by Obj(1, 1), with x and y scale set to
    /// the given factor. Tests that tween up from half size pass 0.5.
    /// </summary>
    static T Animated<T>(float scale = 1) where T : MonoBehaviour
    {
        Host.NewScene(2);
        var o = Obj(1, 1);
        o.transform.localScale = new Vector3(scale, scale, 1);
        return o.AddComponent<T>();
    }

    /// <summary>
    /// Advances the scene by the given seconds, then reads only the x scale. Calls made back to
    /// back read successive points of one tween, so each result depends on the time already run.
    /// </summary>
    static float ScaleAfter(Component c, float seconds)
    {
        Host.Run(seconds);
        return c.transform.localScale.x;
    }

    /// <summary>
    /// Runs one frame before each read, so the first entry already shows one frame of work, not the
    /// starting state.
    /// </summary>
    static List<float> Frames(int count, System.Func<float> read) =>
        Enumerable.Range(0, count).Select(_ => { Host.Frame(); return read(); }).ToList();

    [Fact]
    public void ScaleToPulsesEveryFrameUntilSwitchedOff()
    {
        var pulse = Animated<ScaleTo>();
        pulse.Speed = 0.25f;
        pulse.ScaleDown = 0.5f;
        pulse.ScaleUp = 1;
        // With Speed 0.25 between ScaleDown 0.5 and ScaleUp 1, the y scale is expected to repeat
        // 0.75, 0.75, 1 every three frames. The z scale is expected to be written as 0.
        Assert.Equal(new[] { 0.75f, 0.75f, 1, 0.75f, 0.75f, 1 }, Frames(6, () => pulse.transform.localScale.y));
        Assert.Equal(0, pulse.transform.localScale.z);
        // Once disabled, the scale is expected to hold at 1, the last value written, on every
        // later frame.
        pulse.enabled = false;
        Assert.Equal(new[] { 1f, 1f }, Frames(2, () => pulse.transform.localScale.y));
    }

    /// <summary>
    /// Flag 0 sets ScaleByFlag, 1 sets ScaleToOnceFlag and 2 sets ScaleToFlag. Starting from 0.5
    /// with target 2 over one second, the expected scales are: by, 1 then 0.5; to once, 2 then 2;
    /// to, 2 then back to 0.5.
    /// </summary>
    [Theory]
    [InlineData(0, 1, 0.5f)]
    [InlineData(1, 2, 2)]
    [InlineData(2, 2, 0.5f)]
    public void ScaleUpDownNewStartsTheTweenItsFlagsChoose(int flag, float afterOne, float afterTwo)
    {
        var scaler = Animated<ScaleUpDownNew>(0.5f);
        scaler.xScale = scaler.yScale = 2;
        scaler.time = 1;
        scaler.ScaleByFlag = flag == 0;
        scaler.ScaleToOnceFlag = flag == 1;
        scaler.ScaleToFlag = flag == 2;
        // One frame runs first, so the two timed reads start after the component's first update.
        Host.Frame();
        Assert.Equal(afterOne, ScaleAfter(scaler, 1), 2);
        Assert.Equal(afterTwo, ScaleAfter(scaler, 1), 2);
    }

    [Fact]
    public void ScaleUpDownNewCallsItsTargetOnceScaledAndAgainOnReenable()
    {
        var scaler = Animated<ScaleUpDownNew>(0.5f);
        scaler.xScale = scaler.yScale = 2;
        scaler.time = 1;
        scaler.ScaleToOnceFlag = scaler.callFuncOnEnd = true;
        scaler.targetObject = new GameObject();
        scaler.targetObject.AddComponent<FinalScene>();
        scaler.targetFunction = "Replay";
        // After 1.1 seconds the one-shot tween is expected at 2, and FinalScene's Replay is
        // expected to have been reached, seen as Host.SceneAsked being 3.
        Assert.Equal(2, ScaleAfter(scaler, 1.1f), 2);
        Assert.Equal(3, Host.SceneAsked);
        // The scale is reset to 0.5 while inactive, and the second tween again reaches 2. So the
        // tween is expected to start on each enable, not only once.
        scaler.gameObject.SetActive(false);
        scaler.transform.localScale = new Vector3(0.5f, 0.5f, 1);
        scaler.gameObject.SetActive(true);
        Assert.Equal(2, ScaleAfter(scaler, 1), 2);
    }

    [Fact]
    public void ScaleUpDownUWithNoFlagPulsesToItsScale()
    {
        var scaler = Animated<ScaleUpDownU>(0.5f);
        scaler.xScale = scaler.yScale = 2;
        scaler.time = 1;
        // No flag is set, yet the scale is expected to go from 0.5 to 2 and back to 0.5 over two
        // seconds.
        Host.Frame();
        Assert.Equal(2, ScaleAfter(scaler, 1), 2);
        Assert.Equal(0.5f, ScaleAfter(scaler, 1), 2);
    }

    /// <summary>
    /// Each row gives a move mode and the positions expected after one and two seconds, starting
    /// from (1, 1) with target (2, 3). MoveBy adds (2, 3) to reach (3, 4), and freezing y keeps y
    /// at 1. Both loop modes are back at (1, 1) after two seconds, and MoveToFreezX keeps x at 1.
    /// </summary>
    [Theory]
    [InlineData("MoveBy", false, 3, 4, 3, 4)]
    [InlineData("MoveBy", true, 3, 1, 3, 1)]
    [InlineData("MoveByLoop", false, 3, 4, 1, 1)]
    [InlineData("MoveToLoop", false, 2, 3, 1, 1)]
    [InlineData("MoveTo", false, 2, 3, 2, 3)]
    [InlineData("MoveToFreezX", false, 1, 3, 1, 3)]
    public void MoveToMovesAsItsFlagsSay(string move, bool freezY, float x1, float y1, float x2, float y2)
    {
        var mover = Animated<moveTo>();
        mover.xPos = 2;
        mover.yPos = 3;
        mover.time = 1;
        mover.MoveByFlag = move == "MoveBy";
        mover.MoveByFlagInLoop = move == "MoveByLoop";
        mover.MoveToFlagInLoop = move == "MoveToLoop";
        // MoveToFlag is set for MoveTo and MoveToFreezX but not for MoveToLoop, which only sets
        // MoveToFlagInLoop.
        mover.MoveToFlag = move.StartsWith("MoveTo") && !move.EndsWith("Loop");
        mover.freezXpos = move.EndsWith("FreezX");
        mover.freezYpos = freezY;
        Host.Frame();
        Host.Run(1);
        At(mover.gameObject, x1, y1);
        Host.Run(1);
        At(mover.gameObject, x2, y2);
    }

    /// <summary>
    /// The custom start (0, 2) is where the object is placed on each enable. Leaving left ends at x
    /// = -10 and leaving right at x = 5, with y kept at 2.
    /// </summary>
    [Theory]
    [InlineData(false, -10)]
    [InlineData(true, 5)]
    public void MoveToSendsItOffScreenFromItsStartingPositionOnEachEnable(bool right, float x)
    {
        var mover = Animated<moveTo>();
        mover.setCustomStartingPosition = true;
        mover.CustomXPos = 0;
        mover.CustomYPos = 2;
        mover.MoveOutOfScreen = !right;
        mover.MoveOutOfScreenRight = right;
        Host.Run(1);
        At(mover.gameObject, x, 2);
        // Toggling active puts the object back at (0, 2) before any frame runs, and the next
        // second sends it off screen again.
        mover.gameObject.SetActive(false);
        mover.gameObject.SetActive(true);
        At(mover.gameObject, 0, 2);
        Host.Run(1);
        At(mover.gameObject, x, 2);
    }

    /// <summary>
    /// With time 0.5, no call is expected after 0.4 seconds and one call by 1.1 seconds, seen as
    /// SceneAsked 1 from Home. MoveBy ends at (1, 1) plus (2, 3). MoveOutOfScreen ends at x = -10
    /// with y unchanged.
    /// </summary>
    [Theory]
    [InlineData("MoveTo", 2, 3)]
    [InlineData("MoveBy", 3, 4)]
    [InlineData("MoveOutOfScreen", -10, 1)]
    public void MoveToNewCallsItsTargetWhenTheMoveEnds(string move, float x, float y)
    {
        var mover = Animated<moveToNew>();
        mover.xPos = 2;
        mover.yPos = 3;
        mover.time = 0.5f;
        mover.MoveToFlag = move == "MoveTo";
        mover.MoveByFlag = move == "MoveBy";
        mover.MoveOutOfScreen = move == "MoveOutOfScreen";
        mover.callFuncOnEnd = true;
        mover.targetObject = new GameObject();
        mover.targetObject.AddComponent<FinalScene>();
        mover.targetFunction = "Home";
        Host.Run(0.4f);
        Assert.Null(Host.SceneAsked);
        Host.Run(0.7f);
        At(mover.gameObject, x, y);
        Assert.Equal(1, Host.SceneAsked);
    }

    [Fact]
    public void DropDownFallsIntoPlaceThenPulses()
    {
        // After the first frame the object is expected 6 units above its place, at y = 7. It
        // reaches (1, 1) within 0.7 seconds, then scales to 1.2 and back to 1 over one-second
        // legs.
        var drop = Animated<DropDownThenAnnimate>();
        Host.Frame();
        At(drop.gameObject, 1, 7);
        Host.Run(0.7f);
        At(drop.gameObject, 1, 1);
        Assert.Equal(1.2f, ScaleAfter(drop, 1), 2);
        Assert.Equal(1, ScaleAfter(drop, 1), 2);
    }

    [Fact]
    public void DeadBeeFallsThenHides()
    {
        var bee = Animated<DeadBeeAnim>();
        // The parent at (0, 2) shows the fall is checked in local space: after 0.7 seconds local y
        // is -7 and the object is inactive.
        bee.transform.SetParent(Obj(0, 2).transform);
        Host.Frame();
        Host.Run(0.7f);
        Assert.Equal(-7, bee.transform.localPosition.y, 2);
        Assert.False(bee.gameObject.activeSelf);
    }

    [Fact]
    public void FadeInOutFadesInThenOutWhenReenabled()
    {
        Host.NewScene(2);
        var sprite = Sprite(0, 0, 0.5f).GetComponent<tk2dSprite>();
        var fade = sprite.gameObject.AddComponent<FadeInOut>();
        fade.FadingIn = true;
        fade.alphaRate = 0.25f;
        // Fading in at 0.25 per frame is expected to give 0.25, 0.5, 0.75 and 1, then hold at 1.
        // After that the component has cleared FadingIn and disabled itself.
        Assert.Equal(new[] { 0.25f, 0.5f, 0.75f, 1, 1 }, Frames(5, () => sprite.color.a));
        Assert.False(fade.enabled || fade.FadingIn);
        // Re-enabling with FadingOut set leaves alpha at 1 until the next frame. It then falls by
        // 0.25 per frame to 0 and disables again.
        fade.FadingOut = true;
        fade.enabled = true;
        Assert.Equal(1, sprite.color.a);
        Assert.Equal(new[] { 0.75f, 0.5f, 0.25f, 0, 0 }, Frames(5, () => sprite.color.a));
        Assert.False(fade.enabled);
    }

    [Fact]
    public void FadeinOutRisesToTheTopThenFallsAndAgain()
    {
        Host.NewScene(2);
        var sprite = Sprite(0, 0, 0).GetComponent<tk2dSprite>();
        sprite.gameObject.AddComponent<FadeinOut>();
        var alphas = Frames(100, () => sprite.color.a);
        // Only the shape is checked, so rates can change. The test finds the highest alpha and the
        // lowest after it, requires them above 0.95 and below 0.05 in that order, and requires a
        // rise above 0.5 afterwards.
        int top = alphas.IndexOf(alphas.Max()), bottom = alphas.IndexOf(alphas.Skip(top).Min());
        Assert.True(alphas[top] > 0.95f && alphas[bottom] < 0.05f && bottom > top);
        Assert.True(alphas.Skip(bottom).Max() > 0.5f);
    }

    [Fact]
    public void ZoomCameraZoomsInPastItsMaximumAndBackOut()
    {
        Host.NewScene(2);
        var camera = Camera.main.gameObject.AddComponent<tk2dCamera>();
        var zoom = camera.gameObject.AddComponent<ZoomCamera>();
        zoom.maxZoom = 1.5f;
        zoom.zooming_Rate = 0.1f;
        // With no Zooming value set, ten frames are expected to leave ZoomFactor at 1.
        Frames(10, () => 0);
        Assert.Equal(1, camera.ZoomFactor);
        zoom.Zooming = Zoom.zoomIn;
        Frames(10, () => 0);
        // Zooming in at 0.1 per frame may pass maxZoom 1.5 by about one step, hence the range 1.5
        // to 1.65. Zooming out is expected to settle between 0.9 and 1.
        Assert.InRange(camera.ZoomFactor, 1.5f, 1.65f);
        zoom.Zooming = Zoom.zoomOut;
        Frames(10, () => 0);
        Assert.InRange(camera.ZoomFactor, 0.9f, 1);
    }

    [Fact]
    public void CapPulsesForEver()
    {
        var cap = Animated<CapScaleUpdown>();
        // From scale 1, each half second alternates between 0.9 and 1.
        Assert.Equal(0.9f, ScaleAfter(cap, 0.5f), 2);
        Assert.Equal(1, ScaleAfter(cap, 0.5f), 2);
        Assert.Equal(0.9f, ScaleAfter(cap, 0.5f), 2);
    }

    [Fact]
    public void OnlyDragFollowsTheMouseAndResumesItsScaleTweens()
    {
        var drag = Animated<OnlyDrag>();
        drag.Pressing = new AudioClip();
        Host.Frame();
        // While held, the Pressing clip is expected to play on the object's AudioSource, the scale
        // is 1.2, and the object follows the drag to (-1, 2). Release puts the scale back to 1.
        Drag(drag.gameObject, -1, 2);
        Assert.True(drag.GetComponent<AudioSource>().isPlaying);
        Assert.Same(drag.Pressing, drag.GetComponent<AudioSource>().clip);
        Assert.Equal(1.2f, drag.transform.localScale.x);
        At(drag.gameObject, -1, 2);
        Host.Release();
        Assert.Equal(1, drag.transform.localScale.x);

        // A paused ping-pong ScaleTo is expected to run again after a press and release, so
        // release resumes an iTween already on the object.
        iTween.ScaleTo(drag.gameObject, iTween.Hash("x", 2, "time", 1, "looptype", iTween.LoopType.pingPong));
        drag.GetComponent<iTween>().isRunning = false;
        Host.Press(drag.transform.position);
        Host.Release();
        Assert.True(drag.GetComponent<iTween>().isRunning);
    }
}
