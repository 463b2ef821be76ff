// Does the engine's part for two scenes: builds their objects in code as the scene files would,
// wires the game's components through their public fields, runs frames and moves the mouse.
using System;
using UnityEngine;

class Program
{
    static void Main()
    {
        // The first scene: the privacy policy and its panel.
        PlayerPreFX.SetBool("ACCEPT_POLICY", false);
        Host.NewScene(0);
        var policy = new GameObject("Policy").AddComponent<PrivacyPolicyScript>();
        policy.Panel = new GameObject("Panel");
        Host.Frame();
        Console.WriteLine($"Policy panel shown: {policy.Panel.activeSelf}");
        policy.AcceptPolicy();
        Console.WriteLine($"Accept pressed; the game asks for scene {Host.SceneAsked}");
        Host.NewScene(0);
        policy = new GameObject("Policy").AddComponent<PrivacyPolicyScript>();
        policy.Panel = new GameObject("Panel");
        Host.Frame();
        Console.WriteLine($"Scene started again: panel shown: {policy.Panel.activeSelf}, the policy is passed over to scene {Host.SceneAsked}");

        // The X-ray step: the tool, its machine, the point to drop it on, the next tool and the stars.
        Host.NewScene(4);
        var tool = Box("Xray", 5, -3.15f, true);
        tool.AddComponent<ScaleTo>();
        var xray = tool.AddComponent<XrayScript>();
        xray.XrayPoint = Box("XrayPoint", -1, 0, false);
        xray.XrayMachine = Box("XrayMachine", -1, 0, false);
        xray.XrayMachine.AddComponent<AudioSource>();
        xray.NextTool = Box("NextTool", 6, -3, true);
        xray.StarParticles = Box("StarParticles", 0, 0, false);
        Host.Run(1);
        Console.WriteLine($"X-ray tool slid in to {tool.transform.position}");
        Host.Press(tool.transform.position);
        Host.Move(new Vector3(-1, 0.3f));
        Console.WriteLine($"Dragged onto the point: tool shown: {tool.activeSelf}, machine shown: {xray.XrayMachine.activeSelf}");
        Host.Run(3.5f);
        Console.WriteLine($"Machine done: point shown: {xray.XrayPoint.activeSelf}, stars shown: {xray.StarParticles.activeSelf}");
        Host.Run(0.5f);
        Console.WriteLine($"Machine slid out to {xray.XrayMachine.transform.position}; next tool slid in to {xray.NextTool.transform.position}");
        Host.Release();
    }

    static GameObject Box(string name, float x, float y, bool active)
    {
        var o = new GameObject(name);
        o.AddComponent<BoxCollider>();
        o.transform.position = new Vector3(x, y);
        o.SetActive(active);
        return o;
    }
}
