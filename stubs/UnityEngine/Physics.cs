// Stand-in for the Unity engine: plain box physics (world boxes, rotation ignored), ray casts,
// sphere overlaps, collision and trigger messages, and the camera's screen rays.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        bool enabledField = true;
        public bool enabled { get { return enabledField; } set { enabledField = value; } }
        public bool isTrigger;
        internal virtual bool Bounds(out Vector3 min, out Vector3 max) { min = max = transform.position; return false; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        /// <summary>
        /// The box uses only the position and size, ignoring rotation, scale and any center offset,
        /// unlike Unity's BoxCollider, whose box follows the transform's rotation and scale and its
        /// center.
        /// </summary>
        internal override bool Bounds(out Vector3 min, out Vector3 max)
        {
            Vector3 c = transform.position;
            min = c - size / 2;
            max = c + size / 2;
            return true;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        static HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

        static Collider[] all = new Collider[0];
        static int allFrame = -1;

        static IEnumerable<Collider> Live()
        {
            if (allFrame != Time.frameCount) { all = Engine.objects.SelectMany(go => go.components).OfType<Collider>().ToArray(); allFrame = Time.frameCount; }
            return all.Where(c => c.enabled && !c.destroyed && c.gameObject.activeInHierarchy).ToArray();
        }

        static bool InMask(Collider c, int mask) { return (mask & (1 << c.gameObject.layer)) != 0; }

        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(ray.origin, ray.direction, out hit, maxDistance, layerMask);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hit = new RaycastHit { distance = float.PositiveInfinity };
            Vector3 d = direction.normalized;
            foreach (Collider c in Live().Where(c => InMask(c, layerMask)))
            {
                Vector3 min, max;
                if (!c.Bounds(out min, out max)) continue;
                float near = float.NegativeInfinity, far = maxDistance;
                if (Slab(origin.x, d.x, min.x, max.x, ref near, ref far) && Slab(origin.y, d.y, min.y, max.y, ref near, ref far)
                    && Slab(origin.z, d.z, min.z, max.z, ref near, ref far) && near >= 0 && near < hit.distance)
                    hit = new RaycastHit { collider = c, distance = near, point = origin + d * near };
            }
            return hit.collider != null;
        }

        static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
        {
            if (Mathf.Abs(d) < 1e-8f) return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            near = System.Math.Max(near, System.Math.Min(t1, t2));
            far = System.Math.Min(far, System.Math.Max(t1, t2));
            return near <= far;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = ~0)
        {
            return Live().Where(c =>
            {
                Vector3 min, max;
                if (!InMask(c, layerMask) || !c.Bounds(out min, out max)) return false;
                Vector3 p = new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
                return Vector3.Distance(p, position) <= radius;
            }).ToArray();
        }

        /// <summary>After the fixed step: overlapping pairs get enter, stay and exit messages.</summary>
        internal static void Step()
        {
            // Here pairs get collision messages without any Rigidbody and are never pushed apart,
            // and triggers only get OnTriggerEnter. Unity needs a Rigidbody on one side for these
            // messages, separates solid colliders, and also sends OnTriggerStay and OnTriggerExit.
            var boxes = Live().Where(c => c is BoxCollider).ToArray();
            var now = new HashSet<KeyValuePair<Collider, Collider>>();
            for (int i = 0; i < boxes.Length; i++)
                for (int j = i + 1; j < boxes.Length; j++)
                {
                    Vector3 a0, a1, b0, b1;
                    boxes[i].Bounds(out a0, out a1);
                    boxes[j].Bounds(out b0, out b1);
                    if (boxes[i].gameObject != boxes[j].gameObject && a0.x <= b1.x && b0.x <= a1.x && a0.y <= b1.y && b0.y <= a1.y && a0.z <= b1.z && b0.z <= a1.z)
                        now.Add(new KeyValuePair<Collider, Collider>(boxes[i], boxes[j]));
                }
            foreach (var p in now)
            {
                bool trigger = p.Key.isTrigger || p.Value.isTrigger;
                if (trigger) { if (!touching.Contains(p)) { Send(p.Key, "OnTriggerEnter", p.Value); Send(p.Value, "OnTriggerEnter", p.Key); } }
                else { string m = touching.Contains(p) ? "OnCollisionStay" : "OnCollisionEnter"; Send(p.Key, m, new Collision { collider = p.Value }); Send(p.Value, m, new Collision { collider = p.Key }); }
            }
            foreach (var p in touching.Where(p => !now.Contains(p) && !p.Key.isTrigger && !p.Value.isTrigger))
            {
                Send(p.Key, "OnCollisionExit", new Collision { collider = p.Value });
                Send(p.Value, "OnCollisionExit", new Collision { collider = p.Key });
            }
            touching = now;
        }

        static void Send(Collider to, string method, object arg)
        {
            foreach (MonoBehaviour b in to.gameObject.components.OfType<MonoBehaviour>().ToArray())
            {
                var m = Engine.FindMethod(b.GetType(), method);
                if (m != null && b.enabled && !b.destroyed) Engine.Call(b, m, new[] { arg });
            }
        }

        internal static void Clear() { touching.Clear(); Dirty(); }
        internal static void Dirty() { allFrame = -1; }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        public static Camera main
        {
            get { return Engine.objects.Where(go => go.activeInHierarchy && go.CompareTag("MainCamera")).SelectMany(go => go.components).OfType<Camera>().FirstOrDefault(c => c.enabled); }
        }

        public Ray ScreenPointToRay(Vector3 pos)
        {
            float tan = Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2), aspect = (float)Screen.width / Screen.height;
            float sx = (pos.x / Screen.width * 2 - 1) * tan * aspect, sy = (pos.y / Screen.height * 2 - 1) * tan;
            Quaternion r = transform.rotation;
            return new Ray(transform.position, r * new Vector3(sx, sy, 1));
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 800 by 600 and assignable here, unlike Unity, where Screen.width and
        /// Screen.height are read-only and report the actual display.
        /// </summary>
        public static int width = 800;
        public static int height = 600;
    }
}
