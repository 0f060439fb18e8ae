// A plain stand-in for Unity's engine, not the engine: 2D bodies and trigger colliders.
namespace UnityEngine
{
    public enum RigidbodyConstraints2D
    {
        None,
        FreezeAll
    }

    public class Rigidbody2D : Component
    {
        public RigidbodyConstraints2D constraints;
        public bool isKinematic;

        public void AddForce(Vector2 force)
        {
        }

        public void AddTorque(float torque)
        {
        }
    }

    public class Collider2D : Behaviour
    {
    }
}
