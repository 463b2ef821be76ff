/*
 * Drives the operation stage's tools through full gestures in scenes 6 to 8, one tool per test.
 * Pointers, targets, particles and the next tool (parked at x = 8) are placeholder objects. Steps
 * go through Host presses, moves, releases and timed runs. The checks cover which children show,
 * where tweens end, how full the bar gets, and whether the tool component, pins, tray, wound and
 * pointers end up destroyed. A destroyed Unity object compares equal to null.
 */
using UnityEngine;
using Xunit;
using static Scene;

public class OperationTests
{
    /// <summary>Children two apart from x = -2 at height y, the first activeCount of them shown.</summary>
    static GameObject Group(int count, float y, int activeCount, GameObject parent = null)
    {
        // Child i sits at x = 2i - 2, so tests aim drags at child i with that x. Example: 3
        // children land at -2, 0 and 2.
        var group = parent ?? new GameObject();
        for (int i = 0; i < count; i++)
            Obj(2 * i - 2, y, group, i < activeCount);
        return group;
    }

    [Fact]
    public void ScalpelCutsAlongThePointerThenHandsOverToTheRetractor()
    {
        Host.NewScene(6);
        var scalpel = Tool<DragScalpel>(2.23f, -3.1f);
        // The collider child sits one unit right of and above the scalpel. A drag to (1, 0) puts
        // it on the pointer at (0, 1), and the scalpel is expected to settle at (0.943, -0.35).
        scalpel.ScalCollider = Obj(1.23f, -2.1f, scalpel.gameObject);
        scalpel.Pointer = Obj(active: false);
        scalpel.Cut = Obj(0, 1);
        scalpel.Cut.transform.localScale = new Vector3(0, 0, 1);
        scalpel.Retracter = Obj(8, -3, active: false);
        scalpel.StarParticle = Obj(active: false);
        Host.Frame();
        Drag(scalpel.gameObject, 1, 0);
        At(scalpel.Pointer, 0, 1);
        At(scalpel.gameObject, 0.943f, -0.35f);
        Host.Release();
        // The cut grows from zero scale. By 0.75 s it is about half. By 1.5 s particles and the
        // retractor show. By 2 s the retractor is at (2.41, -3) and the scalpel component is
        // destroyed.
        Host.Run(0.75f);
        Assert.Equal(0.5f, scalpel.Cut.transform.localScale.x, 1);
        Host.Run(0.75f);
        Assert.True(scalpel.StarParticle.activeSelf && scalpel.Retracter.activeSelf);
        Host.Run(0.5f);
        At(scalpel.Retracter, 2.41f, -3);
        Assert.True(scalpel == null);
    }

    [Fact]
    public void RetractorPlacesBothSidesThenOpensTheSkin()
    {
        Host.NewScene(6);
        var tool = Tool<DragLRetractor>(0, -4.28f);
        tool.Pointer = Obj(active: false);
        tool.Retracter1 = Obj(-2, 1, active: false);
        tool.Retracter2 = Obj(2, 1, active: false);
        tool.SkinOpening = Obj(active: false);
        tool.Cut = Obj();
        tool.StarParticle = Obj(active: false);
        tool.Baloons = Obj(active: false);
        tool.Next = Obj(8, -3);
        Host.Frame();
        // The first drop at (-2, 0.5) places only the left retractor. The second at (2, 1.5)
        // places the right one and hides the tool's mesh.
        Drag(tool.gameObject, -2, 0.5f);
        Assert.True(tool.Retracter1.activeSelf);
        Assert.False(tool.Retracter2.activeSelf);
        Host.Release();
        Host.Run(1);

        Drag(tool.gameObject, 2, 1.5f);
        Assert.True(tool.Retracter2.activeSelf);
        Assert.False(tool.GetComponent<MeshRenderer>().enabled);
        Host.Release();
        // 0.1 s after the second drop the skin opening shows. By 0.85 s the retractors have spread
        // to y 0.3 and 1.7, the cut is hidden, and balloons and particles show. By 1.35 s the next
        // tool is at (2.55, -3) and the component is destroyed.
        Host.Run(0.1f);
        Assert.True(tool.SkinOpening.activeSelf);
        Host.Run(0.75f);
        At(tool.Retracter1, -2, 0.3f);
        At(tool.Retracter2, 2, 1.7f);
        Assert.True(tool.Baloons.activeSelf && tool.StarParticle.activeSelf);
        Assert.False(tool.Cut.activeSelf);
        Host.Run(0.5f);
        At(tool.Next, 2.55f, -3);
        Assert.True(tool == null);
    }

    [Fact]
    public void OpenerSettlesOnItsPointerAndBringsThePicker()
    {
        Host.NewScene(7);
        var opener = Tool<OpenerScript>(2.41f, -3.2f);
        opener.OpenerPointer = Obj(0, 1, active: false);
        opener.Picker2 = Obj(8, -3, active: false);
        Host.Frame();
        // A drop at (-2, 2), away from the pointer, sends the opener home. A drop at (0, 1)
        // settles it at (0.3, -1.47) and shows the second picker, which arrives at (2.28, -3)
        // while the opener stays put.
        Drag(opener.gameObject, -2, 2);
        Host.Release();
        At(opener.gameObject, 2.41f, -3.2f);
        Drag(opener.gameObject, 0, 1);
        At(opener.gameObject, 0.3f, -1.47f);
        Assert.True(opener.Picker2.activeSelf);
        Host.Release();
        Host.Run(0.7f);
        At(opener.Picker2, 2.28f, -3);
        At(opener.gameObject, 0.3f, -1.47f);
    }

    [Fact]
    public void SecondOpenerOpensTheBoneAndShowsTheNextButton()
    {
        Host.NewScene(7);
        var opener = Tool<OpnerScript2>(2.28f, -3.12f);
        opener.OpnerPointer2 = Obj(0, 1, active: false);
        opener.BoneOpening = Obj(active: false);
        opener.Point1 = Obj(2, 2);
        opener.nextButton = Obj(active: false);
        opener.baloons = Obj(active: false);
        Host.Frame();
        // Dropping on the pointer at (0, 1) places the opener at (-1.37, -1.47) and shows the bone
        // opening. One second after release Point1 is at (0.87, -1.34), the opener at (-1.98,
        // -1.5), and the button and balloons show.
        Drag(opener.gameObject, 0, 1);
        At(opener.gameObject, -1.37f, -1.47f);
        Assert.True(opener.BoneOpening.activeSelf);
        Host.Release();
        Host.Run(1);
        At(opener.Point1, 0.87f, -1.34f);
        At(opener.gameObject, -1.98f, -1.5f);
        Assert.True(opener.nextButton.activeSelf && opener.baloons.activeSelf);
    }

    [Fact]
    public void CleanerCleansTheFourSpotsInOrder()
    {
        Host.NewScene(7);
        var cleaner = Tool<CleanerScript>(2.22f, -7.87f);
        cleaner.StarParticles = Obj(active: false);
        cleaner.DirtPointer = Obj(active: false);
        cleaner.OldBonePlucker = Obj(8, -4, active: false);
        cleaner.Pbar = Bar();
        var spots = Group(4, 0, 4);
        // Spots d5 to d8 lie at x = -2, 0, 2, 4 on y = 0, and only d5's collider is on.
        var d = new[] { cleaner.d5 = Child(spots, 0), cleaner.d6 = Child(spots, 1), cleaner.d7 = Child(spots, 2), cleaner.d8 = Child(spots, 3) };
        for (int i = 1; i < 4; i++)
            d[i].GetComponent<BoxCollider>().enabled = false;
        Host.Frame();
        // A first drop at x = 0, on d6 whose collider is off, leaves d6 at scale 1 and the tool
        // home.
        Drag(cleaner.gameObject, 0, 0);
        Host.Release();
        Assert.Equal(1, cleaner.d6.transform.localScale.x);
        At(cleaner.gameObject, 2.22f, -7.87f);

        for (int i = 0; i < 4; i++)
        {
            // Each drop on spot i, followed by three seconds, shrinks it to 0 and hides it. The
            // tool goes home after each spot except the last, then hides and sends the plucker to
            // (0.18, -4).
            Drag(cleaner.gameObject, 2 * i - 2, 0);
            Host.Release();
            Host.Run(3);
            Assert.False(d[i].activeSelf);
            Assert.Equal(0, d[i].transform.localScale.x, 3);
            if (i < 3)
                At(cleaner.gameObject, 2.22f, -7.87f);
        }
        Assert.False(cleaner.gameObject.activeSelf);
        Assert.True(cleaner.StarParticles.activeSelf && cleaner.OldBonePlucker.activeSelf);
        Host.Run(0.7f);
        At(cleaner.OldBonePlucker, 0.18f, -4);
    }

    [Fact]
    public void BonePluckerCarriesThreeBonesFromTheTray()
    {
        Host.NewScene(7);
        var plucker = Tool<BonePlucker>(0.18f, -4.34f);
        for (int i = 0; i < 4; i++)
            Obj(0.18f, -4.34f, plucker.gameObject, i == 0);
        Obj(0.18f, -3.34f, plucker.gameObject);
        Obj(0.18f, -5.34f, plucker.gameObject);
        plucker.Pointer = Obj(active: false);
        plucker.OutLine = Obj(active: false);
        // Tray bones lie at x = -2, 0, 2 on y = 1, all shown. New bones lie at the same x on y =
        // 3, all hidden.
        plucker.Tray = Group(3, 1, 3, Obj(-6, 1));
        plucker.NewBones = Group(3, 3, 0);
        plucker.Next = Obj(active: false);
        plucker.Baloons = Obj(active: false);
        plucker.StarParticles = Obj(active: false);
        Host.Frame();
        // Each round: press, wait 0.7 s, then move to (-1.74, 0) to take tray bone i, while the
        // pointer marks new bone i. On the first round a release and a fresh press are expected to
        // keep the bone held. Moving to (2i - 2, 4) shows new bone i.
        for (int i = 0; i < 3; i++)
        {
            Host.Press(plucker.transform.position);
            Host.Run(0.7f);
            Move(-1.74f, 0);
            Assert.False(Child(plucker.Tray, i).activeSelf);
            At(plucker.Pointer, 2 * i - 2, 3);
            if (i == 0)
            {
                Host.Release();
                Host.Press(plucker.transform.position);
            }
            Move(2 * i - 2, 4);
            Assert.True(Child(plucker.NewBones, i).activeSelf);
            Host.Release();
        }
        Assert.True(plucker.StarParticles.activeSelf && plucker.Next.activeSelf && plucker.Baloons.activeSelf);
        // The component is destroyed right after the last bone, yet its object still slides to x =
        // -8.
        Assert.True(plucker == null);
        var tool = plucker.gameObject;
        Host.Run(0.7f);
        Assert.Equal(-8, tool.transform.position.x, 2);
    }

    /// <summary>
    /// isOperation sets where the next tool stops: x = 2.3 when false and x = 0 when true.
    /// </summary>
    [Theory]
    [InlineData(false, 2.3f)]
    [InlineData(true, 0)]
    public void PinPickerDropsEachPinOnTheTrayOneAtATime(bool isOperation, float nextX)
    {
        Host.NewScene(8);
        var picker = Tool<DragPinPicker>(2.3f, -3.19f);
        picker.isOperation = isOperation;
        picker.pickerCollider = Obj(2.3f, -2.19f, picker.gameObject);
        picker.PickerAfterPick = Obj(2.3f, -3.19f, picker.gameObject, false);
        picker.Pins = Group(2, 1, 2);
        picker.Pointers = Group(2, 1, 2);
        picker.Pointers.SetActive(false);
        picker.Tray = Group(2, -1, 0, Obj(-5, -1));
        picker.NextTool = Obj(8, -3, active: false);
        picker.StarParticles = Obj(active: false);
        Host.Frame();
        var pins = picker.Pins;
        var tray = picker.Tray;
        for (int i = 0; i < 2; i++)
        {
            // Grabbing pin i hides the pin and its pointer and shows the loaded picker. In the
            // first round the second pin is checked still shown. After half a second the tray is
            // reachable at (-1.79, -2), and each drop shows tray slot i.
            Drag(picker.gameObject, 2 * i - 2, 0);
            Assert.False(Child(pins, i).activeSelf || Child(picker.Pointers, i).activeSelf);
            Assert.True(picker.PickerAfterPick.activeSelf);
            if (i == 0)
            {
                Move(0, 0);
                Assert.True(Child(pins, 1).activeSelf);
            }
            Host.Run(0.5f);
            Move(-1.79f, -2);
            Assert.True(Child(tray, i).activeSelf);
            Host.Release();
            Host.Run(0.5f);
        }
        // After both pins, the pins, the tray and the component are expected to be destroyed.
        Assert.True(pins == null);
        Assert.True(picker.NextTool.activeSelf && picker.StarParticles.activeSelf);
        At(picker.NextTool, nextX, -3);
        Assert.True(picker == null && tray == null);
    }

    [Fact]
    public void MachineShrinksEachWoundPartThenLeaves()
    {
        Host.NewScene(8);
        var machine = Tool<DragMachine>(0, -4.08f);
        machine.MachineCollider = Obj(0, -3.08f, machine.gameObject);
        machine.Wound = Group(3, 1, 3);
        // All three wound parts show but only the first pointer, and one press is held through all
        // three parts.
        machine.Pointers = Group(3, 1, 1);
        machine.Pbar = Bar();
        machine.NextTool = Obj(8, -3, active: false);
        machine.StarParticles = Obj(active: false);
        Host.Frame();
        var wound = machine.Wound;
        var pointers = machine.Pointers;
        Host.Press(machine.transform.position);
        for (int i = 0; i < 3; i++)
        {
            // Forty moves over part i bring the bar to about 0.5. A second later the part is
            // hidden at about 0.2 scale and the next pointer shows.
            Move(2 * i - 2, 0, 40);
            Assert.Equal(0.48f, Fill(machine.Pbar), 1);
            Host.Run(1);
            Assert.False(Child(wound, i).activeSelf);
            Assert.Equal(0.2f, Child(wound, i).transform.localScale.x, 1);
            if (i < 2)
                Assert.True(Child(pointers, i + 1).activeSelf);
        }
        Host.Release();
        Assert.True(machine.StarParticles.activeSelf && machine.NextTool.activeSelf);
        Host.Run(1);
        At(machine.NextTool, 0, -3);
        Assert.True(machine == null && wound == null && pointers == null);
    }

    [Fact]
    public void NeedleMakesSixStitchesThenBringsTheBandage()
    {
        Host.NewScene(8);
        var needle = Tool<NeedelScript>(2.03f, -3.53f);
        needle.NeedelPoint = Obj(0, 2, active: false);
        // Seven wound stages with only the first shown; each stitch hides stage n and shows stage
        // n + 1.
        needle.WoundS = Group(7, 4, 1);
        needle.Cut = Obj();
        needle.Bandage = Obj(8, -3, active: false);
        needle.StarParticles = Obj(active: false);
        Host.Frame();
        for (int n = 0; n < 6; n++)
        {
            // Stitch n is dropped at (0.05n, 2 - 0.4n). The point then moves one step on, and the
            // needle rests 1.5 right of and 0.3 above it. Example for n = 0: point at (0.05, 1.6),
            // needle at (1.55, 1.9). It goes home after 0.8 s.
            Drag(needle.gameObject, 0.05f * n, 2 - 0.4f * n);
            At(needle.NeedelPoint, 0.05f * (n + 1), 2 - 0.4f * (n + 1));
            At(needle.gameObject, 0.05f * (n + 1) + 1.5f, 2.3f - 0.4f * (n + 1));
            Host.Release();
            Host.Run(0.8f);
            Assert.False(Child(needle.WoundS, n).activeSelf);
            Assert.True(Child(needle.WoundS, n + 1).activeSelf);
            if (n < 5)
                At(needle.gameObject, 2.03f, -3.53f);
        }
        Assert.False(needle.gameObject.activeSelf);
        Assert.True(needle.StarParticles.activeSelf && needle.Bandage.activeSelf);
        Host.Run(0.7f);
        At(needle.Bandage, 2.4f, -3);
    }

    [Fact]
    public void BandageWrapsTheWoundAndShowsTheEnding()
    {
        Host.NewScene(8);
        var bandage = Tool<BandageScript>(2.4f, -3.133f);
        bandage.BandagePoint = Obj(active: false);
        bandage.Bandages = new GameObject();
        bandage.Bandages.SetActive(false);
        Obj(0, 1, bandage.Bandages).transform.localScale = new Vector3(0, 1, 1);
        bandage.StarParticles = Obj(active: false);
        bandage.FinalScene = Obj(active: false);
        bandage.BalloonParticles = Obj(active: false);
        Host.Frame();
        // A drop at (-2, 1) misses and sends the bandage home. A drop at (0, 1) starts the wrap:
        // the strip is half stretched from zero after one second. After two seconds the bandage is
        // hidden at (-0.61, -2.88), and particles, ending and balloons show.
        Drag(bandage.gameObject, -2, 1);
        Host.Release();
        At(bandage.gameObject, 2.4f, -3.133f);
        Drag(bandage.gameObject, 0, 1);
        Host.Release();
        Host.Run(1);
        Assert.Equal(0.5f, Child(bandage.Bandages, 0).transform.localScale.x, 1);
        Host.Run(1);
        At(bandage.gameObject, -0.61f, -2.88f);
        Assert.False(bandage.gameObject.activeSelf);
        Assert.True(bandage.StarParticles.activeSelf && bandage.FinalScene.activeSelf && bandage.BalloonParticles.activeSelf);
    }
}
