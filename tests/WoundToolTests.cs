/*
 * Checks each wound tool by dragging it with the mouse and advancing time, asserting where it goes
 * and how fills, alphas and scales change. Each test opens a scene and builds the tool with
 * Scene.Tool, together with the children and targets its script reads. It runs one frame to start
 * the script, then alternates Drag, Move, Release and Host.Run. The Syringe and Wounds helpers
 * give several tests the same layout: three wounds at x -2, 0 and 2. After its last use, a tool is
 * shown hiding or leaving, and the next tool either appears or slides in from x 8 to its resting
 * spot.
 */
using UnityEngine;
using Xunit;
using static Scene;

public class WoundToolTests
{
    /// <summary>A syringe whose children are the body, the fill (child 1) and the plunger (child 2).</summary>
    static T Syringe<T>(float x, float y) where T : MonoBehaviour
    {
        var syringe = Tool<T>(x, y);
        for (int i = 0; i < 3; i++)
            Obj(x, y, syringe.gameObject);
        return syringe;
    }

    /// <summary>
    /// For a count of 3, the sprites sit at x -2, 0 and 2, all at y 1. Each has one inactive child
    /// with a MeshRenderer, which the tests use as a marker.
    /// </summary>
    static GameObject Wounds(int count, float alpha = 1)
    {
        var wounds = new GameObject();
        for (int i = 0; i < count; i++)
            Obj(parent: Sprite(2 * i - 2, 1, alpha, wounds), active: false).AddComponent<MeshRenderer>();
        return wounds;
    }

    [Fact]
    public void InjectionDragInjectsAtTheDotAndShowsTheNextButton()
    {
        Host.NewScene(3);
        var injection = Syringe<InjectionDrag>(0, -3.92f);
        injection.InjectionDot = Obj(-1, -1, active: false);
        injection.StarParticles = Obj(active: false);
        injection.NextButton = Obj(active: false);
        injection.BalloonParticles = Obj(active: false);
        Host.Frame();
        // A drop at (2, 1), away from the dot, must send the syringe back to its start and leave
        // the dot hidden.
        Drag(injection.gameObject, 2, 1);
        Host.Release();
        At(injection.gameObject, 0, -3.92f);
        Assert.False(injection.InjectionDot.activeSelf);

        Drag(injection.gameObject, -1, -1);
        // Held over the dot at (-1, -1), the syringe rests at (-0.82, -1.43) rather than on the
        // dot itself.
        At(injection.gameObject, -0.82f, -1.43f);
        Host.Release();
        Host.Run(0.5f);
        // The precision of 1 rounds both sides to one decimal, so any plunger height rounding to
        // 0.2 and any fill rounding to 0.5 passes at the half-second mark.
        Assert.Equal(0.215f, Child(injection.gameObject, 2).transform.localPosition.y, 1);
        Assert.Equal(0.515f, Child(injection.gameObject, 1).transform.localScale.y, 1);
        Host.Run(0.5f);
        Assert.False(injection.gameObject.activeSelf || injection.InjectionDot.activeSelf);
        Assert.True(injection.StarParticles.activeSelf && injection.NextButton.activeSelf && injection.BalloonParticles.activeSelf);
    }

    [Fact]
    public void InjectionOperationInjectsThenBringsTheScalpel()
    {
        Host.NewScene(6);
        var injection = Syringe<InjectionOperationScript>(2, -3.92f);
        injection.InjectionPoint = Obj(0, 0, active: false);
        injection.StarParticles = Obj(active: false);
        injection.Scalpel = Obj(8, -3, active: false);
        Host.Frame();
        Drag(injection.gameObject, 0, 0.3f);
        Host.Release();
        // Two press, drag and release rounds are made before the syringe is checked at its resting
        // spot by the point.
        Drag(injection.gameObject, 1, 1);
        Host.Release();
        At(injection.gameObject, -0.01f, -0.04f);
        Assert.False(injection.InjectionPoint.activeSelf);
        // After one second the stars and the Scalpel are shown. After 0.7 s more the syringe has
        // left to x -7, and the Scalpel has slid from x 8 to 2.27.
        Host.Run(1);
        Assert.True(injection.StarParticles.activeSelf && injection.Scalpel.activeSelf);
        Host.Run(0.7f);
        Assert.Equal(-7, injection.transform.position.x, 2);
        At(injection.Scalpel, 2.27f, -3);
    }

    [Fact]
    public void InjectionCleaningTreatsTheWoundsInOrder()
    {
        Host.NewScene(5);
        var injection = Syringe<InjectionCleaningScript>(2.23f, -3.27f);
        injection.Wounds = Wounds(3);
        injection.InjectionPointer = Obj(active: false);
        injection.StarParticles = Obj(active: false);
        injection.Lazer = Obj(8, -3, active: false);
        Host.Frame();
        // Dropping on the middle wound first must not treat it: the pointer marks the wound at x
        // -2 and the middle wound keeps scale 1, which shows the order is kept.
        Drag(injection.gameObject, 0, 1);
        At(injection.InjectionPointer, -2, 1);
        Host.Release();
        Assert.Equal(1, Child(injection.Wounds, 1).transform.localScale.x);

        for (int i = 0; i < 3; i++)
        {
            var wound = Child(injection.Wounds, i);
            Drag(injection.gameObject, wound.transform.position.x, 1);
            Host.Release();
            // Two seconds after each drop, the wound's x scale is 0. Before the last wound, the
            // syringe is back at (2.23, -3.27).
            Host.Run(2);
            Assert.Equal(0, wound.transform.localScale.x, 3);
            if (i < 2)
                At(injection.gameObject, 2.23f, -3.27f);
        }
        Assert.False(injection.gameObject.activeSelf);
        Assert.True(injection.StarParticles.activeSelf);
        Host.Run(0.7f);
        At(injection.Lazer, 2.61f, -3);
    }

    [Fact]
    public void SuckingSyringeDrainsEachWoundOnceThenHandsOverToTheDropper()
    {
        Host.NewScene(5);
        var syringe = Tool<DragInjSuck>(2.31f, -2.98f);
        // The collider, Pullar and Filler are children at set offsets from the syringe, and the
        // Filler starts empty with y scale 0.
        syringe.InjectionCollider = Obj(2.31f, -1.98f, syringe.gameObject);
        syringe.Pullar = Obj(2.31f, -3.5f, syringe.gameObject);
        syringe.Filler = Obj(2.31f, -3, syringe.gameObject);
        syringe.Filler.transform.localScale = new Vector3(1, 0, 1);
        syringe.Wounds = Wounds(3);
        syringe.Droper = Obj(8, -3, active: false);
        syringe.StarParticles = Obj(active: false);
        Host.Frame();
        // The Pullar's resting height is kept so each return to the start can be checked against
        // it.
        var pullar = syringe.Pullar.transform.localPosition;

        for (int i = 0; i < 3; i++)
        {
            var wound = Child(syringe.Wounds, i);
            Drag(syringe.gameObject, wound.transform.position.x, 0);
            // Holding the syringe over a wound hides that wound's marker.
            Assert.False(Child(wound, 0).GetComponent<MeshRenderer>().enabled);
            Host.Release();
            Host.Run(0.5f);
            // Half a second after the drop the Filler is about half full, and after a full second
            // the wound has shrunk to 0.
            Assert.Equal(0.5f, syringe.Filler.transform.localScale.y, 1);
            Host.Run(0.5f);
            Assert.Equal(0, wound.transform.localScale.x, 3);
            if (i == 2)
                break;
            Host.Run(0.3f);
            At(syringe.gameObject, 2.31f, -2.98f);
            Assert.Equal(pullar.y, syringe.Pullar.transform.localPosition.y, 3);
            // For the first two wounds, a second 10-frame drag to the same spot and a release
            // bring the Filler back to 0. After the third wound the loop breaks out before this
            // step.
            Drag(syringe.gameObject, wound.transform.position.x, 0, 10);
            Host.Release();
            Assert.Equal(0, syringe.Filler.transform.localScale.y);
            Host.Run(0.3f);
        }
        Host.Run(0.5f);
        // The Droper slides from x 8 to 2.45, and the syringe is expected to be destroyed.
        At(syringe.Droper, 2.45f, -3);
        Assert.True(syringe == null);
    }

    [Fact]
    public void LaserFadesTheThreeWoundsThenBringsTheTube()
    {
        Host.NewScene(5);
        var laser = Tool<LazerScript>(2.61f, -2.98f);
        // Three children: an inactive one and an active one at the laser's point, and an active
        // one a unit above it.
        Obj(2.61f, -2.98f, laser.gameObject, false);
        Obj(2.61f, -2.98f, laser.gameObject);
        Obj(2.61f, -1.98f, laser.gameObject);
        laser.Wounds = Wounds(3);
        laser.WoundPointer = Obj(active: false);
        laser.Pbar = Bar();
        laser.StarParticles = Obj(active: false);
        laser.Tube = Obj(8, -3, active: false);
        Host.Frame();
        // The mouse is pressed once and held through all three wounds, then released only after
        // the loop.
        Host.Press(laser.transform.position);
        for (int i = 0; i < 3; i++)
        {
            // Fifty frames over each wound bring the bar to about half. One more second fades that
            // wound to alpha 0 or below, and the bar is empty again before the next wound.
            Move(2 * i - 2, 0, 50);
            Assert.Equal(0.5f, Fill(laser.Pbar), 1);
            Host.Run(1);
            Assert.True(Child(laser.Wounds, i).GetComponent<tk2dSprite>().color.a <= 0);
            if (i < 2)
                Assert.Equal(0, Fill(laser.Pbar));
        }
        Host.Release();
        Assert.True(laser.StarParticles.activeSelf && laser.Tube.activeSelf);
        Host.Run(0.5f);
        // Half a second after the release the laser is at x -8, and the Tube has slid to the spot
        // where the tube test starts it.
        Assert.Equal(-8, laser.transform.position.x, 2);
        At(laser.Tube, 2.171205f, -3);
    }

    [Fact]
    public void DragLaserFadesTheWoundThenLeaves()
    {
        Host.NewScene(8);
        var laser = Tool<DragLazer>(2.51f, -3.1f);
        Obj(2.51f, -2.1f, laser.gameObject, false);
        Obj(2.51f, -3.1f, laser.gameObject, false);
        laser.Wound = Sprite(0, 1, 1);
        laser.NextButton = Obj(8, -3);
        laser.Baloons = Obj(active: false);
        laser.pointer = Obj(active: false);
        laser.StarParticles = Obj(active: false);
        laser.Pbar = Bar();
        Host.Frame();
        // Fifty frames over the wound show the laser's second child, and another sixty bring the
        // stars and balloons.
        Drag(laser.gameObject, 0, 0, 50);
        Assert.True(Child(laser.gameObject, 1).activeSelf);
        Move(0, 0, 60);
        Assert.True(laser.StarParticles.activeSelf && laser.Baloons.activeSelf);
        // The wound is kept in a local so its destruction can still be checked once the laser is
        // gone.
        var wound = laser.Wound;
        Host.Release();
        Host.Run(1);
        At(laser.NextButton, 2.56f, -3);
        Assert.True(laser == null && wound == null);
    }

    [Fact]
    public void TubeTreatsEachWoundForThreeSeconds()
    {
        Host.NewScene(5);
        var tube = Tool<TubeDrag>(2.171205f, -3.62f);
        Obj(2.171205f, -3.62f, tube.gameObject, false);
        tube.Wounds = Wounds(3);
        tube.TubePointer = Obj(active: false);
        tube.StarParticles = Obj(active: false);
        tube.NextButton = Obj(active: false);
        tube.BaloonParticles = Obj(active: false);
        Host.Frame();
        for (int i = 0; i < 3; i++)
        {
            var wound = Child(tube.Wounds, i);
            // After each drop the tube settles 0.6 right of the wound at y 1.8. After one second
            // the wound has begun to fade, and after three seconds in all it is hidden.
            Drag(tube.gameObject, wound.transform.position.x, 1);
            Host.Release();
            At(tube.gameObject, wound.transform.position.x + 0.6f, 1.8f);
            Host.Run(1);
            Assert.True(wound.GetComponent<tk2dSprite>().color.a < 1);
            Host.Run(2);
            Assert.False(wound.activeSelf);
            if (i < 2)
                At(tube.gameObject, 2.171205f, -3.62f);
        }
        Assert.False(tube.gameObject.activeSelf);
        Assert.True(tube.StarParticles.activeSelf && tube.NextButton.activeSelf && tube.BaloonParticles.activeSelf);
    }

    [Fact]
    public void DragTubeKillsEachGermThenClearsAway()
    {
        Host.NewScene(6);
        var tube = Tool<DragTube>(0, -4);
        // time is set before the first frame, so the script starts with this value.
        tube.time = 0.1f;
        Obj(0, -4, tube.gameObject, false);
        Obj(-1, -3, tube.gameObject);
        tube.Germs = Wounds(3);
        tube.Pointers = new GameObject();
        // Only the first pointer starts active; each finished germ must show the next one.
        for (int i = 0; i < 3; i++)
            Obj(parent: tube.Pointers, active: i == 0);
        tube.NextTool = Obj(8, -3);
        tube.StarParticles = Obj(active: false);
        Host.Frame();
        var germs = tube.Germs;
        var pointers = tube.Pointers;
        for (int i = 0; i < 3; i++)
        {
            var germ = Child(germs, i);
            // The tube is dropped one unit right of each germ. After 1.8 s the germ's marker has x
            // scale 1, and by 2.8 s the germ itself has x scale 0.
            Drag(tube.gameObject, germ.transform.position.x + 1, 0);
            Host.Release();
            Host.Run(1.8f);
            Assert.Equal(1, Child(germ, 0).transform.localScale.x, 3);
            Host.Run(1);
            Assert.Equal(0, germ.transform.localScale.x, 3);
            if (i < 2)
                Assert.True(Child(pointers, i + 1).activeSelf);
        }
        Assert.True(tube.StarParticles.activeSelf);
        At(tube.NextTool, 0, -3);
        // Germs and Pointers are kept in locals because the check after the loop expects the tube,
        // the germs and the pointers to be destroyed together.
        Assert.True(tube == null && germs == null && pointers == null);
    }

    [Fact]
    public void BloodCleanerWipesTheWoundAndHandsOver()
    {
        Host.NewScene(8);
        var cleaner = Tool<DragBloodCleaner>(2.45f, -3.09f);
        // The cleaner's child sprite starts at alpha 0 and must rise to about 0.5 while the bar
        // half fills over 50 frames.
        Sprite(2.45f, -2.09f, 0, cleaner.gameObject);
        cleaner.Wound = Sprite(0, 1, 1);
        cleaner.Pointer = Obj(active: false);
        cleaner.DustBar = Bar();
        cleaner.StarParticles = Obj(active: false);
        cleaner.NextTool = Obj(8, -3, active: false);
        Host.Frame();
        Drag(cleaner.gameObject, 0, 0, 50);
        Assert.Equal(0.5f, Fill(cleaner.DustBar), 1);
        Assert.Equal(0.5f, Child(cleaner.gameObject, 0).GetComponent<tk2dSprite>().color.a, 1);
        // Another sixty frames finish the wipe: the stars and NextTool show and the wound is
        // hidden before the release.
        Move(0, 0, 60);
        Assert.True(cleaner.StarParticles.activeSelf && cleaner.NextTool.activeSelf);
        Assert.False(cleaner.Wound.activeSelf);
        Host.Release();
        Host.Run(1);
        At(cleaner.NextTool, 2.56f, -3);
        Assert.True(cleaner == null);
    }

    [Fact]
    public void IceBagShrinksTheThreeBumpsInTurn()
    {
        Host.NewScene(8);
        var bag = Tool<DragIceBag>(2.34f, -3.09f);
        bag.bumps = new GameObject();
        bag.bumsPointers = new GameObject();
        for (int i = 0; i < 3; i++)
        {
            Obj(2 * i - 2, 1, bag.bumps);
            // Only the first pointer's renderer starts enabled; each finished bump must enable the
            // next one.
            Obj(parent: bag.bumsPointers).AddComponent<MeshRenderer>().enabled = i == 0;
        }
        bag.SprayBar = Bar();
        bag.StarParticles = Obj(active: false);
        bag.NextTool = Obj(8, -3, active: false);
        Host.Frame();
        var bumps = bag.bumps;
        Host.Press(bag.transform.position);
        for (int i = 0; i < 3; i++)
        {
            // Forty frames on a bump bring the bar to about 0.64, rounded here to one decimal. One
            // second later the bump is down to about 0.2 in x scale and is hidden.
            Move(2 * i - 2, 1, 40);
            Assert.Equal(0.64f, Fill(bag.SprayBar), 1);
            Host.Run(1);
            Assert.Equal(0.2f, Child(bumps, i).transform.localScale.x, 1);
            Assert.False(Child(bumps, i).activeSelf);
            if (i < 2)
                Assert.True(Child(bag.bumsPointers, i + 1).GetComponent<MeshRenderer>().enabled);
        }
        Host.Release();
        // NextTool shows at the release, but the stars wait until it has slid in from x 8 to 2.3.
        Assert.True(bag.NextTool.activeSelf);
        Assert.False(bag.StarParticles.activeSelf);
        Host.Run(1);
        At(bag.NextTool, 2.3f, -3);
        Assert.True(bag.StarParticles.activeSelf);
        Assert.True(bag == null && bumps == null);
    }

    [Fact]
    public void TissueWipesTheBloodAndTheBoxLeaves()
    {
        Host.NewScene(8);
        // The box is the tissue's parent and carries its own ScaleTo; the tissue's renderer starts
        // off.
        var box = Obj(2.3f, -3.5f);
        box.AddComponent<ScaleTo>();
        var tissue = Tool<DragTissue>(2.3f, -3.06f);
        tissue.transform.SetParent(box.transform);
        tissue.GetComponent<MeshRenderer>().enabled = false;
        tissue.TissueBox = box;
        tissue.Blood = Sprite(0, 1, 1);
        tissue.DustPointer = Obj(active: false);
        tissue.StarParticles = Obj(active: false);
        tissue.NextTool = Obj(8, -3, active: false);
        tissue.Pbar = Bar();
        Host.Frame();
        Drag(tissue.gameObject, -2, 2);
        Assert.True(tissue.GetComponent<MeshRenderer>().enabled);
        Host.Release();
        // Dropped away from the blood, the tissue goes back into the box at local y 0.44, which is
        // its start at world y -3.06 less the box's -3.5, and its renderer turns off again.
        Assert.Equal(0.44f, tissue.transform.localPosition.y, 3);
        Assert.False(tissue.GetComponent<MeshRenderer>().enabled);

        // Holding the tissue on the blood for 110 frames finishes the wipe before the release: the
        // bar and the blood hide, and the stars and NextTool show.
        Drag(tissue.gameObject, 0, 1, 110);
        Assert.False(tissue.Pbar.activeSelf || tissue.Blood.activeSelf);
        Assert.True(tissue.StarParticles.activeSelf && tissue.NextTool.activeSelf);
        Host.Release();
        Host.Run(0.5f);
        // Half a second after the release NextTool has slid to 2.3, and the box is expected to be
        // destroyed.
        At(tissue.NextTool, 2.3f, -3);
        Assert.True(box == null);
    }
}
