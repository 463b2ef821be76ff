// Stand-in for the game engine's built-in components (UnityEngine): box collider, sound, animator,
// renderer and camera. No physics, sound or drawing is done; the values are kept for the game to read.
namespace UnityEngine
{
    public class BoxCollider : Behaviour
    {
        /// <summary>The box before the object's scale; a one-unit cube unless the scene sets it.</summary>
        public Vector3 size = new Vector3(1, 1, 1);

        /// <summary>Centred on the object's world position, sized by its scale; an empty box at the origin
        /// while the collider is off or its object inactive.</summary>
        public Bounds bounds
        {
            get
            {
                if (!enabled || !gameObject.activeInHierarchy)
                    return new Bounds();
                Vector3 c = transform.position, s = transform.localScale;
                var half = new Vector3(System.Math.Abs(size.x * s.x) / 2, System.Math.Abs(size.y * s.y) / 2, System.Math.Abs(size.z * s.z) / 2);
                return new Bounds { min = c - half, max = c + half };
            }
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public bool playOnAwake = true;
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }

    public class Animator : Behaviour { }

    public class MeshRenderer : Behaviour { }

    /// <summary>An orthographic camera showing 100 screen pixels a world unit on a 960 by 640 screen.</summary>
    public class Camera : Behaviour
    {
        const float PixelsPerUnit = 100, HalfWidth = 480, HalfHeight = 320;

        /// <summary>The scene's camera; a new scene has one.</summary>
        public static Camera main
        {
            get
            {
                foreach (var o in Host.objects)
                {
                    var camera = o.destroyed ? null : o.GetComponent<Camera>();
                    if (camera != null)
                        return camera;
                }
                return null;
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3((p.x - c.x) * PixelsPerUnit + HalfWidth, (p.y - c.y) * PixelsPerUnit + HalfHeight, p.z - c.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3((p.x - HalfWidth) / PixelsPerUnit + c.x, (p.y - HalfHeight) / PixelsPerUnit + c.y, p.z + c.z);
        }
    }
}
