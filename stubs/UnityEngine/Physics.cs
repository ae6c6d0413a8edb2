// Stand-in for the Unity engine's camera and physics, as a renderer stand-in: the camera looks straight
// down +z with one world unit per pixel, centred on its own x, y; a ray hits the collider box that holds
// its x, y and whose centre is nearest. Rigidbodies only keep their state; the host reports contacts.
using System.Linq;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public float nearClipPlane = 0.3f;

        public static Camera main
        {
            get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }

        /// <summary>
        /// Unlike Unity, which casts the ray through the camera's perspective projection, this stub
        /// ignores fieldOfView and nearClipPlane. It returns a ray along +z, offset from the camera
        /// by the point's distance from screen centre. For example, on a 640 by 960 screen the
        /// point (330, 480) starts one unit right of the camera.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 p)
        {
            Vector3 eye = transform.position;
            return new Ray(new Vector3(eye.x + p.x - Screen.width / 2f, eye.y + p.y - Screen.height / 2f, eye.z), new Vector3(0, 0, 1));
        }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector3 eye = transform.position;
            return new Vector3(eye.x + (v.x - 0.5f) * Screen.width, eye.y + (v.y - 0.5f) * Screen.height, eye.z + v.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 eye = transform.position;
            return new Vector3(w.x - eye.x + Screen.width / 2f, w.y - eye.y + Screen.height / 2f, w.z - eye.z);
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        /// <summary>
        /// The distance argument is ignored, unlike Unity, which only reports hits within it. The
        /// returned hit fills only collider, where Unity also gives point, normal and distance.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
        {
            hit = new RaycastHit();
            if (ray.direction.sqrMagnitude == 0) return false;
            Collider best = null;
            float bestDistance = float.MaxValue;
            foreach (GameObject g in Engine.Live().Where(g => g.activeInHierarchy))
            {
                Collider c = g.components.OfType<Collider>().FirstOrDefault(k => k.enabled);
                if (c == null) continue;
                Vector3 centre = g.transform.position, half = Vector3.Scale(g.transform.lossyScale, c.Extent) * 0.5f;
                if (System.Math.Abs(ray.origin.x - centre.x) > System.Math.Abs(half.x) || System.Math.Abs(ray.origin.y - centre.y) > System.Math.Abs(half.y)) continue;
                float d = Vector3.Distance(ray.origin, centre);
                if (d < bestDistance) { best = c; bestDistance = d; }
            }
            if (best == null) return false;
            hit.collider = best;
            return true;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        internal virtual Vector3 Extent { get { return Vector3.one; } }
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 Extent { get { return size; } }
    }

    public sealed class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override Vector3 Extent { get { return Vector3.one * (2 * radius); } }
    }

    public sealed class CapsuleCollider : Collider
    {
        public float radius = 0.5f;
        internal override Vector3 Extent { get { return Vector3.one * (2 * radius); } }
    }

    public sealed class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        public bool sleeping;
        public void WakeUp() { sleeping = false; }
        public void Sleep() { sleeping = true; }
    }

    /// <summary>A contact as the host reports it: the other object and the speed between the two.</summary>
    public sealed class Collision
    {
        public GameObject gameObject { get; set; }
        public Vector3 relativeVelocity { get; set; }
        public Collider collider { get { return gameObject.collider; } }
        public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
        public Transform transform { get { return gameObject.transform; } }
    }
}
