// Stand-in for the UnityEngine engine API (Rigidbody, ForceMode): keeps the values given to it; no forces, no motion.
namespace UnityEngine
{
    public enum ForceMode { Impulse = 1 }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public float mass = 1f;

        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

        // No forces in the stand-in: a pushed body keeps its velocity.
        public void AddForce(Vector3 force, ForceMode mode) { }
    }
}
