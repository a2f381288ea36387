// Plain stand-in for Unity's 2D physics: circle colliders, bodies moved by force, velocity and drag,
// and the trigger and collision messages. Layers are kept, not used.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public bool simulated = true;
        public Vector2 velocity;
        public float mass = 1;
        public float drag;
        internal Vector2 force;

        public void AddForce(Vector2 force) => this.force = this.force + force;
    }

    public class Collider2D : Component
    {
        public Vector2 offset;
        public bool isTrigger;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class Collision2D
    {
    }

    static class Physics2D
    {
        internal static HashSet<(Collider2D, Collider2D)> touching = new();

        internal static void Step(float deltaTime)
        {
            List<GameObject> live = SceneManager.objects.Where(o => o.activeInHierarchy).ToList();
            foreach (Rigidbody2D body in live.SelectMany(o => o.components.OfType<Rigidbody2D>()).Where(b => b.simulated))
            {
                body.velocity = (body.velocity + body.force * (deltaTime / body.mass)) * (1 / (1 + deltaTime * body.drag));
                body.force = Vector2.zero;
                body.transform.position = body.transform.position + (Vector3)(body.velocity * deltaTime);
            }

            List<CircleCollider2D> colliders = live.SelectMany(o => o.components.OfType<CircleCollider2D>()).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if (Overlap(colliders[i], colliders[j]))
                        now.Add((colliders[i], colliders[j]));

            foreach ((Collider2D a, Collider2D b) in now.Except(touching).ToList())
            {
                bool trigger = a.isTrigger || b.isTrigger;
                Tell(a, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? b : new Collision2D());
                Tell(b, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? a : new Collision2D());
            }
            foreach ((Collider2D a, Collider2D b) in touching.Except(now).Where(p => p.Item1.isTrigger || p.Item2.isTrigger).ToList())
            {
                Tell(a, "OnTriggerExit2D", b);
                Tell(b, "OnTriggerExit2D", a);
            }
            touching = now;
        }

        /// <summary>A pair counts when a side has a body and no side's body is switched off.</summary>
        static bool Overlap(CircleCollider2D a, CircleCollider2D b)
        {
            Rigidbody2D bodyA = a.GetComponent<Rigidbody2D>(), bodyB = b.GetComponent<Rigidbody2D>();
            if (a.gameObject == b.gameObject || (bodyA == null && bodyB == null)
                || (bodyA != null && !bodyA.simulated) || (bodyB != null && !bodyB.simulated))
                return false;
            Vector2 between = (Vector2)a.transform.position + a.offset - (Vector2)b.transform.position - b.offset;
            return between.magnitude < a.radius + b.radius;
        }

        static void Tell(Collider2D to, string message, object other)
        {
            if (to.gameObject.activeInHierarchy && !to.destroyed)
                foreach (MonoBehaviour behaviour in to.gameObject.components.OfType<MonoBehaviour>().ToList())
                    behaviour.Send(message, other);
        }
    }
}
