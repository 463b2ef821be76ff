// Stand-in for the iTween tween library, written from the game's calls to it: a component that the
// static calls add to the object they tween, moving, scaling or rotating it in its Update and calling
// the next step by name when it ends.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear }
    public enum LoopType { none, pingPong }

    /// <summary>False pauses the tween.</summary>
    public bool isRunning = true;

    string type;
    bool local, pingPong;
    float time;
    double elapsed;
    Vector3 from, to;
    string onComplete;
    GameObject onCompleteTarget;

    string Kind => type.Substring(0, type.Length - 2);

    /// <summary>Key, value pairs; keys are read without regard to case.</summary>
    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, "MoveTo", args);
    public static void MoveTo(GameObject target, Vector3 position, float time) => Launch(target, "MoveTo", Hash("x", position.x, "y", position.y, "z", position.z, "time", time));
    public static void MoveBy(GameObject target, Hashtable args) => Launch(target, "MoveBy", args);
    public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, "ScaleTo", args);
    public static void ScaleTo(GameObject target, Vector3 scale, float time) => Launch(target, "ScaleTo", Hash("x", scale.x, "y", scale.y, "z", scale.z, "time", time));
    public static void ScaleBy(GameObject target, Hashtable args) => Launch(target, "ScaleBy", args);
    public static void RotateTo(GameObject target, Hashtable args) => Launch(target, "RotateTo", args);
    public static void RotateTo(GameObject target, Vector3 rotation, float time) => Launch(target, "RotateTo", Hash("x", rotation.x, "y", rotation.y, "z", rotation.z, "time", time));

    /// <summary>Sets the object's paused tweens of that type ("ScaleTo" takes the scale tweens) running again.</summary>
    public static void Resume(GameObject target, string type)
    {
        foreach (var c in target.components)
            if (c is iTween tween && type.StartsWith(tween.Kind))
                tween.isRunning = true;
    }

    static void Launch(GameObject target, string type, Hashtable args)
    {
        // A new tween of one kind ends the running one of the same kind.
        foreach (var c in target.components.ToArray())
            if (c is iTween old && !old.destroyed && old.Kind == type.Substring(0, type.Length - 2))
                Host.Remove(old);
        var tween = target.AddComponent<iTween>();
        tween.type = type;
        tween.local = args["islocal"] is bool isLocal && isLocal;
        tween.time = args["time"] == null ? 1f : Convert.ToSingle(args["time"]);
        tween.pingPong = Equals(args["looptype"], LoopType.pingPong);
        tween.onComplete = args["oncomplete"] as string;
        tween.onCompleteTarget = args["oncompletetarget"] as GameObject ?? target;
        var f = tween.from = tween.Read();
        if (type == "MoveBy")
            tween.to = f + new Vector3(Axis(args, "x", 0), Axis(args, "y", 0), Axis(args, "z", 0));
        else if (type == "ScaleBy")
            tween.to = new Vector3(f.x * Axis(args, "x", 1), f.y * Axis(args, "y", 1), f.z * Axis(args, "z", 1));
        else
            tween.to = new Vector3(Axis(args, "x", f.x), Axis(args, "y", f.y), Axis(args, "z", f.z));
    }

    static float Axis(Hashtable args, string key, float otherwise) => args[key] == null ? otherwise : Convert.ToSingle(args[key]);

    Vector3 Read()
    {
        switch (Kind)
        {
            case "Move": return local ? transform.localPosition : transform.position;
            case "Scale": return transform.localScale;
            default: return transform.localRotation.euler;
        }
    }

    void Write(Vector3 v)
    {
        switch (Kind)
        {
            case "Move":
                if (local)
                    transform.localPosition = v;
                else
                    transform.position = v;
                break;
            case "Scale": transform.localScale = v; break;
            default: transform.localRotation = Quaternion.Euler(v.x, v.y, v.z); break;
        }
    }

    void Update()
    {
        if (!isRunning)
            return;
        elapsed += Host.FrameTime;
        // Progress runs in a straight line whatever easetype is given, unlike iTween, which eases
        // with easeOutExpo when no easetype is named.
        double progress = time <= 0 ? 1 : elapsed / time;
        if (pingPong)
        {
            int leg = (int)Math.Floor(progress);
            progress -= leg;
            Write(Lerp(leg % 2 == 0 ? progress : 1 - progress));
            return;
        }
        if (progress < 1 - 1e-4)
        {
            Write(Lerp(progress));
            return;
        }
        Write(to);
        Host.Remove(this);
        if (onComplete != null && onCompleteTarget != null)
            onCompleteTarget.SendMessage(onComplete);
    }

    Vector3 Lerp(double t) => new Vector3((float)(from.x + (to.x - from.x) * t), (float)(from.y + (to.y - from.y) * t), (float)(from.z + (to.z - from.z) * t));
}
