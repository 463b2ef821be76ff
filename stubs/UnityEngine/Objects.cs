// Stand-in for the game engine's object model (UnityEngine): objects, components, scripts and the
// transform hierarchy. The engine itself is not here; Host.cs runs the frames that it would run.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public string name;

        /// <summary>Removes a component, or an object with its children, at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (obj != null && !Host.destroyQueue.Contains(obj))
                Host.destroyQueue.Add(obj);
        }

        // A destroyed object compares equal to null, as the engine's do.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        /// <summary>Set once the engine has taken the object into the running scene.</summary>
        internal bool loaded;
        bool active = true;

        public GameObject() : this("GameObject") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Host.Register(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => active;
        internal bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            var subtree = new List<GameObject>();
            Subtree(this, subtree);
            var before = subtree.ConvertAll(o => o.activeInHierarchy);
            active = value;
            for (int i = 0; i < subtree.Count; i++)
                if (subtree[i].loaded && subtree[i].activeInHierarchy != before[i])
                    Host.SetLive(subtree[i], value);
        }

        internal static void Subtree(GameObject o, List<GameObject> into)
        {
            into.Add(o);
            foreach (var child in o.transform.children)
                Subtree(child.gameObject, into);
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (!c.destroyed && c is T found)
                    return found;
            return default;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        internal Component AddComponent(Type type)
        {
            foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Exists(c => !c.destroyed && need.type.IsInstanceOfType(c)))
                    AddComponent(need.type);
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            // An object built between frames is not yet loaded, so its scripts wait for the next
            // frame's start to get Awake and OnEnable, unlike Unity, whose AddComponent calls both
            // at once on an active object.
            if (loaded && activeInHierarchy && component is MonoBehaviour script)
                Host.Wake(script);
            return component;
        }

        /// <summary>Calls the method on each script of this object that has it.</summary>
        public void SendMessage(string methodName)
        {
            bool received = false;
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour script && !script.destroyed)
                    received |= Host.Send(script, methodName);
            if (!received)
                Console.Error.WriteLine($"SendMessage {methodName} has no receiver!");
        }
    }

    public class Component : Object
    {
        GameObject owner;

        public GameObject gameObject
        {
            get => owner;
            // The name is copied once here, so a later rename of the object does not reach its
            // components, unlike Unity, where a component's name is always its object's name.
            internal set { owner = value; name = value.name; }
        }

        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value)
                    return;
                isEnabled = value;
                if (this is MonoBehaviour script && script.awoken && gameObject.activeInHierarchy)
                    Host.SetLive(script, value);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;

        /// <summary>Calls the named method after that many seconds of frames.</summary>
        public void Invoke(string methodName, float time) => Host.invokes.Add((this, methodName, Host.time + time));
    }

    public sealed class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        public Quaternion localRotation { get; set; }
        public int childCount => children.Count;

        /// <summary>World position: a child's follows its parent's (the parent's rotation and scale are left out).</summary>
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Transform GetChild(int index) => children[index];

        /// <summary>Makes this a child of the given transform, keeping its world position.</summary>
        public void SetParent(Transform newParent)
        {
            var world = position;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            position = world;
        }
    }
}
