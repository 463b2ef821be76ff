// Stand-in for the game engine's player loop (UnityEngine): the host's side, which the engine would
// be. It starts scenes, runs frames, sends the engine's messages by name, and moves the mouse and
// keys as a player would.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>
        /// Every frame moves the clock on by exactly this sixtieth of a second, unlike Unity, where
        /// the time between frames varies.
        /// </summary>
        public const float FrameTime = 1f / 60;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<(MonoBehaviour script, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static double time;
        internal static int sceneIndex;
        internal static KeyCode keyDown;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool inFrame, pressing, releasing;
        static GameObject pressed;

        /// <summary>The scene that the game last asked for: a build index, or a name.</summary>
        public static object SceneAsked { get; internal set; }
        public static List<string> UrlsOpened { get; } = new List<string>();

        /// <summary>Starts scene number index, empty but for its camera. What the host builds before
        /// the next frame is woken when that frame starts, as a scene load does.</summary>
        public static void NewScene(int index = 0)
        {
            foreach (var o in objects.ToArray())
                Remove(o);
            destroyQueue.Clear();
            invokes.Clear();
            UrlsOpened.Clear();
            SceneAsked = null;
            sceneIndex = index;
            time = 0;
            pressed = null;
            pressing = releasing = false;
            var camera = new GameObject("Main Camera");
            camera.AddComponent<Camera>();
            camera.transform.position = new Vector3(0, 0, -10);
        }

        public static void Frame()
        {
            inFrame = true;
            time += FrameTime;
            var arrived = objects.FindAll(o => !o.loaded);
            arrived.ForEach(o => o.loaded = true);
            foreach (var o in arrived)
                if (o.activeInHierarchy)
                    SetLive(o, true);
            foreach (var script in Scripts())
                if (script.live && !script.started && !script.destroyed)
                {
                    script.started = true;
                    Send(script, "Start");
                }
            MouseEvents();
            foreach (var script in Scripts())
                if (script.live && script.started && !script.destroyed)
                    Send(script, "Update");
            foreach (var call in invokes.FindAll(i => i.due <= time + 1e-6))
            {
                invokes.Remove(call);
                if (!call.script.destroyed)
                    Send(call.script, call.method);
            }
            foreach (var obj in destroyQueue)
                Remove(obj);
            destroyQueue.Clear();
            keyDown = KeyCode.None;
            inFrame = false;
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--)
                Frame();
        }

        /// <summary>Presses the mouse at a world point: the nearest active object whose enabled
        /// collider holds it gets OnMouseDown this frame, then OnMouseDrag each frame until Release.</summary>
        public static void Press(Vector3 world)
        {
            pressing = true;
            Move(world);
        }

        public static void Move(Vector3 world)
        {
            var screen = Camera.main.WorldToScreenPoint(world);
            Input.mousePosition = new Vector3(screen.x, screen.y, 0);
            Frame();
        }

        public static void Release()
        {
            releasing = true;
            Frame();
        }

        public static void PressKey(KeyCode key)
        {
            keyDown = key;
            Frame();
        }

        static void MouseEvents()
        {
            if (pressing)
            {
                pressing = false;
                pressed = HitTest();
                Broadcast(pressed, "OnMouseDown");
            }
            else if (releasing)
            {
                releasing = false;
                Broadcast(pressed, "OnMouseUp");
                pressed = null;
            }
            else
                Broadcast(pressed, "OnMouseDrag");
        }

        static GameObject HitTest()
        {
            var p = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            GameObject nearest = null;
            double best = double.MaxValue;
            foreach (var o in objects)
            {
                var box = o.GetComponent<BoxCollider>();
                if (box == null || !box.enabled || !o.loaded || !o.activeInHierarchy)
                    continue;
                var b = box.bounds;
                var c = o.transform.position;
                double distance = Math.Pow(c.x - p.x, 2) + Math.Pow(c.y - p.y, 2);
                // Among the active colliders that hold the point, the one whose centre lies
                // nearest wins, unlike Unity, which casts a ray from the camera and sends the
                // mouse events to the first collider it hits.
                if (p.x >= b.min.x && p.x <= b.max.x && p.y >= b.min.y && p.y <= b.max.y && distance < best)
                {
                    nearest = o;
                    best = distance;
                }
            }
            return nearest;
        }

        static void Broadcast(GameObject target, string message)
        {
            if (target == null || !target.activeInHierarchy)
                return;
            foreach (var c in target.components.ToArray())
                if (c is MonoBehaviour script && !script.destroyed)
                    Send(script, message);
        }

        static List<MonoBehaviour> Scripts()
        {
            var all = new List<MonoBehaviour>();
            foreach (var o in objects.ToArray())
                foreach (var c in o.components)
                    if (c is MonoBehaviour script)
                        all.Add(script);
            return all;
        }

        internal static void Register(GameObject o)
        {
            objects.Add(o);
            o.loaded = inFrame;
        }

        /// <summary>Awake once the script's object is active, then OnEnable while it is enabled.</summary>
        internal static void Wake(MonoBehaviour script)
        {
            if (!script.awoken)
            {
                script.awoken = true;
                Send(script, "Awake");
            }
            if (script.enabled && !script.live && !script.destroyed)
            {
                script.live = true;
                Send(script, "OnEnable");
            }
        }

        internal static void SetLive(GameObject o, bool on)
        {
            foreach (var c in o.components.ToArray())
                if (c is MonoBehaviour script)
                {
                    if (on)
                        Wake(script);
                    else
                        SetLive(script, false);
                }
        }

        internal static void SetLive(MonoBehaviour script, bool on)
        {
            if (script.live == on)
                return;
            script.live = on;
            Send(script, on ? "OnEnable" : "OnDisable");
        }

        /// <summary>
        /// Objects and scripts removed here get no OnDisable or OnDestroy, unlike Unity, which
        /// sends both to the scripts of a destroyed object; NewScene removes the old scene's
        /// objects this same way.
        /// </summary>
        internal static void Remove(Object obj)
        {
            if (obj is Component component)
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
                return;
            }
            var go = (GameObject)obj;
            var all = new List<GameObject>();
            GameObject.Subtree(go, all);
            foreach (var o in all)
            {
                o.destroyed = true;
                o.components.ForEach(c => c.destroyed = true);
                objects.Remove(o);
            }
            go.transform.parent?.children.Remove(go.transform);
        }

        /// <summary>Calls a script's method by name, private ones included; false when it has none.</summary>
        internal static bool Send(MonoBehaviour script, string name)
        {
            var key = (script.GetType(), name);
            if (!methods.TryGetValue(key, out var method))
            {
                for (var t = script.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[key] = method;
            }
            if (method == null)
                return false;
            try
            {
                method.Invoke(script, null);
            }
            catch (TargetInvocationException e)
            {
                // The script's exception escapes and stops the frame here, unlike Unity, which
                // logs an exception thrown from a script's message and goes on with the rest of
                // the frame.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            return true;
        }
    }
}
