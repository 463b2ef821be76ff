using UnityEngine;
using Xunit;
using static Scene;

public class ScenesTests
{
    [Fact]
    public void PrivacyPolicyShowsUntilAcceptedThenIsPassedOver()
    {
        PlayerPreFX.SetBool("ACCEPT_POLICY", false);
        Host.NewScene(0);
        var policy = new GameObject().AddComponent<PrivacyPolicyScript>();
        policy.Panel = Obj();
        Host.Frame();
        Assert.True(policy.Panel.activeSelf);
        Assert.Null(Host.SceneAsked);
        policy.readMore();
        Assert.Equal("http://www.taldefen.com/privacy-policy/", Host.UrlsOpened[0]);
        policy.AcceptPolicy();
        Assert.Equal(1, Host.SceneAsked);

        Host.NewScene(0);
        policy = new GameObject().AddComponent<PrivacyPolicyScript>();
        policy.Panel = Obj();
        Host.Frame();
        Assert.False(policy.Panel.activeSelf);
        Assert.Equal(1, Host.SceneAsked);
    }
}
