// A plain stand-in for Unity's engine, not the engine: 2D bodies, seen from above with no gravity, and
// trigger colliders.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyConstraints2D
    {
        None,
        FreezeAll
    }

    public class Rigidbody2D : Component
    {
        public float mass = 1;
        public float drag;
        public float angularDrag = 0.05f;
        public RigidbodyConstraints2D constraints;
        public bool isKinematic;

        Vector3 velocity;
        /// <summary>
        /// Degrees per second.
        /// </summary>
        float angularVelocity;
        Vector3 force;
        float torque;
        List<Collider2D> inside = new List<Collider2D>();

        public void AddForce(Vector2 force)
        {
            this.force += force;
        }

        public void AddTorque(float torque)
        {
            this.torque += torque;
        }

        /// <summary>
        /// The fixed step, after FixedUpdate: each body moves and turns its object, then gets
        /// OnTriggerExit2D for each active trigger that its position has left.
        /// </summary>
        internal static void Simulate()
        {
            Collider2D[] triggers = FindObjectsOfType<Collider2D>().Where(c => c.enabled).ToArray();
            foreach (Rigidbody2D body in FindObjectsOfType<Rigidbody2D>())
            {
                body.Step(triggers);
            }
        }

        void Step(Collider2D[] triggers)
        {
            float dt = Time.deltaTime;
            if (isKinematic || constraints == RigidbodyConstraints2D.FreezeAll)
            {
                velocity = force = Vector3.zero;
                angularVelocity = torque = 0;
            }
            velocity = 1 / (1 + dt * drag) * (velocity + dt / mass * force);
            angularVelocity = (angularVelocity + dt / mass * torque * 180 / System.MathF.PI) / (1 + dt * angularDrag);
            force = Vector3.zero;
            torque = 0;
            transform.position += dt * velocity;
            transform.angle += dt * angularVelocity;

            foreach (Collider2D trigger in triggers)
            {
                if (trigger.Contains(transform.position))
                {
                    inside.Add(trigger);
                }
                else if (inside.Remove(trigger))
                {
                    gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(b => Engine.Send(b, "OnTriggerExit2D", trigger));
                }
            }
        }
    }

    /// <summary>
    /// The colliders here are all triggers.
    /// </summary>
    public abstract class Collider2D : Behaviour
    {
        internal abstract bool Contains(Vector3 point);
    }

    /// <summary>
    /// A box of size, centred on its object and scaled with it.
    /// </summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override bool Contains(Vector3 point)
        {
            Vector3 offset = point - transform.position;
            return System.Math.Abs(offset.x) <= System.Math.Abs(size.x * transform.localScale.x) / 2
                && System.Math.Abs(offset.y) <= System.Math.Abs(size.y * transform.localScale.y) / 2;
        }
    }
}
