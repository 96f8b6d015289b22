// Stand-in for the UnityEngine engine API (Physics, Ray, RaycastHit): ray tests against collider boxes and trigger messages; no forces.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Raycast and SphereCast treat each enabled collider on an active object as a box, using
    /// Collider.IntersectRay with the sphere radius added, and keep the nearest hit within the
    /// distance. StepTriggers works out trigger messages from box overlaps.
    /// </summary>
    public struct Ray
    {
        Vector3 o, d;

        public Ray(Vector3 origin, Vector3 direction) { o = origin; d = direction.normalized; }

        public Vector3 origin { get { return o; } set { o = value; } }
        public Vector3 direction { get { return d; } set { d = value.normalized; } }
        public Vector3 GetPoint(float distance) { return o + d * distance; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;

        public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
        {
            return Cast(ray, 0f, out hit, distance, DefaultRaycastLayers);
        }

        public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
        {
            return Cast(ray, 0f, out hit, distance, layerMask);
        }

        public static bool SphereCast(Ray ray, float radius, out RaycastHit hit, float distance, int layerMask)
        {
            return Cast(ray, radius, out hit, distance, layerMask);
        }

        // Nearest enabled collider on an active object whose box (grown by radius) the ray enters within distance.
        static bool Cast(Ray ray, float radius, out RaycastHit hit, float distance, int layerMask)
        {
            hit = new RaycastHit();
            bool found = false;
            foreach (Collider c in Live())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float t;
                Vector3 n;
                if (!c.IntersectRay(ray, radius, out t, out n) || t > distance) continue;
                if (found && t >= hit.distance) continue;
                found = true;
                hit.distance = t;
                hit.point = ray.GetPoint(t);
                hit.normal = n;
                hit.collider = c;
            }
            return found;
        }

        static List<Collider> Live()
        {
            var list = new List<Collider>();
            foreach (Object o in Object.FindObjectsOfType(typeof(Collider)))
            {
                Collider c = (Collider)o;
                if (c != null && c.enabled && c.gameObject.activeInHierarchy) list.Add(c);
            }
            return list;
        }

        // Trigger pairs (trigger, other) that overlapped in the last step.
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>
        /// Unity sends trigger messages only when one collider of the pair has a Rigidbody. Here
        /// any trigger whose bounds overlap another live collider on a different GameObject gets
        /// Enter, Stay and Exit, whether or not a Rigidbody is present.
        /// </summary>
        internal static void StepTriggers()
        {
            List<Collider> live = Live();
            var now = new HashSet<(Collider, Collider)>();
            foreach (Collider t in live)
            {
                if (!t.isTrigger) continue;
                Bounds tb = t.bounds;
                foreach (Collider o in live)
                {
                    if (o.gameObject == t.gameObject || now.Contains((o, t))) continue;
                    if (tb.Intersects(o.bounds)) now.Add((t, o));
                }
            }
            foreach (var p in now)
                Send(p, touching.Contains(p) || touching.Contains((p.Item2, p.Item1)) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var p in touching)
                if (!now.Contains(p) && !now.Contains((p.Item2, p.Item1)) && p.Item1 != null && p.Item2 != null)
                    Send(p, "OnTriggerExit");
            touching = now;
        }

        static void Send((Collider, Collider) p, string message)
        {
            if (p.Item1 != null) p.Item1.gameObject.SendMessage(message, p.Item2, SendMessageOptions.DontRequireReceiver);
            if (p.Item2 != null && p.Item1 != null) p.Item2.gameObject.SendMessage(message, p.Item1, SendMessageOptions.DontRequireReceiver);
        }
    }
}
