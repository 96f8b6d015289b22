// Stand-in for the UnityEngine engine API (CharacterController, ControllerColliderHit): nothing moves it (CharacterMotor moves the object itself), so its velocity stays zero; no collisions.
namespace UnityEngine
{
    public class CharacterController : Collider
    {
        public Vector3 velocity { get { return Vector3.zero; } }
    }

    public class ControllerColliderHit
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
        public Vector3 moveDirection { get; internal set; }
    }
}
