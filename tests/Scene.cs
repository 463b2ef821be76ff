using UnityEngine;
using Xunit;

// The engine's state is static, as the engine's is.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Builds a scene's objects as its scene file would, and moves the mouse as a player does.</summary>
static class Scene
{
    /// <summary>An object at (x, y) with a box collider, under parent when one is given.</summary>
    public static GameObject Obj(float x = 0, float y = 0, GameObject parent = null, bool active = true)
    {
        var o = new GameObject();
        o.AddComponent<BoxCollider>();
        o.transform.position = new Vector3(x, y);
        o.transform.SetParent(parent?.transform);
        o.SetActive(active);
        return o;
    }

    /// <summary>A tool at (x, y) carrying script T with the idle pulse, sound and sprite that its scene gives it.</summary>
    public static T Tool<T>(float x, float y) where T : MonoBehaviour
    {
        var o = Obj(x, y);
        o.AddComponent<ScaleTo>();
        o.AddComponent<AudioSource>();
        o.AddComponent<Animator>().enabled = false;
        o.AddComponent<MeshRenderer>();
        return o.AddComponent<T>();
    }

    /// <summary>A hidden progress bar whose first child is the fill.</summary>
    public static GameObject Bar()
    {
        var bar = Obj(active: false);
        Obj(parent: bar).transform.localScale = new Vector3(1, 0, 1);
        return bar;
    }

    public static GameObject Sprite(float x, float y, float alpha, GameObject parent = null)
    {
        var o = Obj(x, y, parent);
        o.AddComponent<tk2dSprite>().color = new Color(1, 1, 1, alpha);
        return o;
    }

    public static GameObject Child(GameObject parent, int index) => parent.transform.GetChild(index).gameObject;

    public static float Fill(GameObject bar) => bar.transform.GetChild(0).localScale.y;

    /// <summary>Presses on the object, drags it to (x, y) and holds it there for that many frames.</summary>
    public static void Drag(GameObject o, float x, float y, int frames = 1)
    {
        Host.Press(o.transform.position);
        Move(x, y, frames);
    }

    /// <summary>Moves the held mouse to (x, y) and holds it there for that many frames.</summary>
    public static void Move(float x, float y, int frames = 1)
    {
        Host.Move(new Vector3(x, y));
        for (int i = 1; i < frames; i++)
            Host.Frame();
    }

    public static void At(GameObject o, float x, float y)
    {
        Assert.Equal(x, o.transform.position.x, 2);
        Assert.Equal(y, o.transform.position.y, 2);
    }
}
