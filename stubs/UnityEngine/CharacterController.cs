// Stand-in for the UnityEngine engine API (CharacterController, ControllerColliderHit, CollisionFlags): moves its object as asked, no collisions.
namespace UnityEngine
{
    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    public class CharacterController : Collider
    {
        Vector3 lastVelocity;

        public Vector3 velocity { get { return lastVelocity; } }

        public CollisionFlags Move(Vector3 motion)
        {
            transform.position = transform.position + motion;
            lastVelocity = Time.deltaTime > 0f ? motion / Time.deltaTime : Vector3.zero;
            return CollisionFlags.None;
        }
    }

    public class ControllerColliderHit
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
        public Vector3 moveDirection { get; internal set; }
    }
}
