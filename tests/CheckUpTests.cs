using UnityEngine;
using Xunit;
using static Scene;

public class CheckUpTests
{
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
        At(xray.gameObject, 2.37f, -3.15f);
        Drag(xray.gameObject, -1, 0.3f);
        Assert.False(xray.gameObject.activeSelf);
        Assert.True(xray.XrayMachine.activeSelf);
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
        Drag(xray.gameObject, 1, 2);
        Host.Release();
        At(xray.gameObject, 2.37f, -3.15f);
        Assert.False(xray.XrayPoint.activeSelf);
        Assert.True(xray.GetComponent<ScaleTo>().enabled);
    }
}
