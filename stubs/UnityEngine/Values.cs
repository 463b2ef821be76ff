// Stand-in for the game engine's value types and attributes (UnityEngine): vectors, rotations,
// colours, boxes, maths, key codes and RequireComponent.
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y) : this(x, y, 0) { }

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
    }

    /// <summary>A rotation, kept as the euler angles in degrees that it was made from.</summary>
    public struct Quaternion
    {
        internal Vector3 euler;

        public static Quaternion Euler(float x, float y, float z) => new Quaternion { euler = new Vector3(x, y, z) };

        // The unit quaternion's x and y for a rotation about z, then x, then y.
        public float x => Cos(euler.y) * Sin(euler.x) * Cos(euler.z) + Sin(euler.y) * Cos(euler.x) * Sin(euler.z);
        public float y => Sin(euler.y) * Cos(euler.x) * Cos(euler.z) - Cos(euler.y) * Sin(euler.x) * Sin(euler.z);

        static float Sin(float degrees) => (float)Math.Sin(degrees * Math.PI / 360);
        static float Cos(float degrees) => (float)Math.Cos(degrees * Math.PI / 360);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Bounds
    {
        internal Vector3 min, max;

        /// <summary>True when the boxes overlap or touch; a box of zero depth still counts.</summary>
        public bool Intersects(Bounds other) =>
            min.x <= other.max.x && max.x >= other.min.x &&
            min.y <= other.max.y && max.y >= other.min.y &&
            min.z <= other.max.z && max.z >= other.min.z;
    }

    public static class Mathf
    {
        public static int FloorToInt(float f) => (int)Math.Floor(f);
        public static int CeilToInt(float f) => (int)Math.Ceiling(f);
    }

    public enum KeyCode { None, Escape }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type type;

        public RequireComponent(Type type) => this.type = type;
    }
}
