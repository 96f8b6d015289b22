// Stand-in for the UnityEngine engine API (Collider, BoxCollider, MeshCollider): boxes for ray tests and triggers.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody r = (Rigidbody)t.GetComponent(typeof(Rigidbody));
                    if (r != null) return r;
                }
                return null;
            }
        }

        // The box in the object's local space: a unit box unless the collider says otherwise.
        internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
        internal virtual Vector3 LocalSize { get { return Vector3.one; } }

        internal static Vector3 WorldScale(Transform t)
        {
            Vector3 s = Vector3.one;
            for (; t != null; t = t.parent) s = Vector3.Scale(s, t.localScale);
            return s;
        }

        // World axis-aligned box around the collider's turned box.
        public Bounds bounds
        {
            get
            {
                Transform t = transform;
                Vector3 s = WorldScale(t);
                Vector3 c = LocalCenter, e = LocalSize * 0.5f;
                Vector3 lo = Vector3.zero, hi = Vector3.zero;
                for (int i = 0; i < 8; i++)
                {
                    Vector3 corner = new Vector3(c.x + ((i & 1) != 0 ? e.x : -e.x), c.y + ((i & 2) != 0 ? e.y : -e.y), c.z + ((i & 4) != 0 ? e.z : -e.z));
                    Vector3 w = t.position + t.rotation * Vector3.Scale(corner, s);
                    lo = i == 0 ? w : Vector3.Min(lo, w);
                    hi = i == 0 ? w : Vector3.Max(hi, w);
                }
                return new Bounds((lo + hi) * 0.5f, hi - lo);
            }
        }

        // Slab test of the ray in the collider's local space; the box grows by radius (world units).
        internal bool IntersectRay(Ray ray, float radius, out float dist, out Vector3 normal)
        {
            dist = 0f;
            normal = Vector3.zero;
            Transform t = transform;
            Vector3 s = WorldScale(t);
            Quaternion inv = Quaternion.Inverse(t.rotation);
            Vector3 o = inv * (ray.origin - t.position);
            Vector3 d = inv * ray.direction;
            Vector3 c = LocalCenter, size = LocalSize;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            int axis = -1;
            for (int i = 0; i < 3; i++)
            {
                float sc = Mathf.Abs(s[i]);
                if (sc < 1e-6f) return false;
                float half = Mathf.Abs(size[i]) * 0.5f * sc + radius;
                float lo = c[i] * s[i] - half, hi = c[i] * s[i] + half;
                if (Mathf.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < lo || o[i] > hi) return false;
                    continue;
                }
                float t1 = (lo - o[i]) / d[i], t2 = (hi - o[i]) / d[i];
                if (t1 > t2) { float x = t1; t1 = t2; t2 = x; }
                if (t1 > tmin) { tmin = t1; axis = i; }
                if (t2 < tmax) tmax = t2;
                if (tmin > tmax) return false;
            }
            if (tmax < 0f) return false;
            // An origin inside the box (tmin below 0) hits at distance 0 with the normal back
            // along the ray; Unity's raycasts do not report a collider that holds the ray's
            // origin.
            dist = Mathf.Max(tmin, 0f);
            if (axis >= 0 && tmin >= 0f)
            {
                Vector3 n = Vector3.zero;
                n[axis] = d[axis] > 0f ? -1f : 1f;
                normal = t.rotation * n;
            }
            else normal = -ray.direction;
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize { get { return size; } }
    }

    /// <summary>
    /// MeshCollider keeps the base unit box around the object's origin whatever sharedMesh holds,
    /// so its bounds and ray tests ignore the mesh, unlike Unity, where they follow the mesh's
    /// shape.
    /// </summary>
    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
        public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
    }
}
