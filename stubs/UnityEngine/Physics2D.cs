// Stand-in for the game engine's 2D physics (not the engine itself), the smallest that lets the
// scripts run: bodies under gravity, box contacts with their messages, push-out and raycasts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// How AddForce changes a body's velocity.
    /// </summary>
    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    /// <summary>
    /// A body of mass 1 moved by its velocity, which gravity times gravityScale changes.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            velocity += mode == ForceMode2D.Impulse ? force : force * Time.deltaTime;
        }
    }

    /// <summary>
    /// A collider; a trigger reports contacts but holds nothing back.
    /// </summary>
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    /// <summary>
    /// A box centred on its object, size times the object's scale.
    /// </summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal Vector2 Half => new Vector2(Math.Abs(size.x * transform.localScale.x) / 2, Math.Abs(size.y * transform.localScale.y) / 2);
        internal Vector2 Min => (Vector2)transform.position - Half;
        internal Vector2 Max => (Vector2)transform.position + Half;
    }

    /// <summary>
    /// The other side of a contact between solid colliders.
    /// </summary>
    public class Collision2D
    {
        public GameObject gameObject { get; }

        internal Collision2D(GameObject other)
        {
            gameObject = other;
        }
    }

    /// <summary>
    /// What a ray hit; transform is null when it hit nothing.
    /// </summary>
    public struct RaycastHit2D
    {
        public Transform transform;
    }

    /// <summary>
    /// Steps bodies and contacts for the host, and answers raycasts.
    /// </summary>
    public static class Physics2D
    {
        /// <summary>
        /// When false, a ray passes out of colliders that hold its origin.
        /// </summary>
        public static bool queriesStartInColliders = true;

        private static readonly Vector2 gravity = new Vector2(0, -9.81f);
        // Boxes this close still touch, so a body resting on a sinking box keeps its contact.
        private const float contactOffset = 0.02f;
        internal static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        /// <summary>
        /// The nearest collider along the ray within distance.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            direction = direction * (1 / direction.magnitude);
            RaycastHit2D hit = default;
            float nearest = float.PositiveInfinity;
            foreach (BoxCollider2D box in Colliders())
            {
                Vector2 min = box.Min, max = box.Max;
                bool inside = origin.x >= min.x && origin.x <= max.x && origin.y >= min.y && origin.y <= max.y;
                float enter = 0, exit = distance;
                if (inside && !queriesStartInColliders) continue;
                if (!Slab(origin.x, direction.x, min.x, max.x, ref enter, ref exit)) continue;
                if (!Slab(origin.y, direction.y, min.y, max.y, ref enter, ref exit)) continue;
                if (enter < nearest)
                {
                    nearest = enter;
                    hit.transform = box.transform;
                }
            }
            return hit;
        }

        /// <summary>
        /// Narrows the part of the ray inside the box's extent on one axis; false when none is left.
        /// </summary>
        private static bool Slab(float origin, float direction, float min, float max, ref float enter, ref float exit)
        {
            if (direction == 0) return origin >= min && origin <= max;
            float first = (min - origin) / direction, second = (max - origin) / direction;
            enter = Math.Max(enter, Math.Min(first, second));
            exit = Math.Min(exit, Math.Max(first, second));
            return enter <= exit;
        }

        /// <summary>
        /// Enabled boxes of active objects that have an extent.
        /// </summary>
        private static List<BoxCollider2D> Colliders()
        {
            var boxes = new List<BoxCollider2D>();
            foreach (GameObject gameObject in Host.scene)
            {
                if (!gameObject.activeInHierarchy) continue;
                foreach (Component component in gameObject.components)
                {
                    if (component is BoxCollider2D box && box.enabled && box.Half.x > 0 && box.Half.y > 0) boxes.Add(box);
                }
            }
            return boxes;
        }

        /// <summary>
        /// Moves the bodies, then sends enter messages for boxes that begin to touch, pushes bodies
        /// out of solid boxes and sends exit messages for solid boxes that parted.
        /// </summary>
        internal static void Simulate(float deltaTime)
        {
            foreach (GameObject gameObject in Host.scene.ToArray())
            {
                Rigidbody2D body = gameObject.GetComponent<Rigidbody2D>();
                if (body == null || !gameObject.activeInHierarchy) continue;
                body.velocity += gravity * (body.gravityScale * deltaTime);
                gameObject.transform.position += (Vector3)(body.velocity * deltaTime);
            }
            List<BoxCollider2D> boxes = Colliders();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    Vector2 overlap = Overlap(a, b);
                    if (a.gameObject == b.gameObject || overlap.x < -contactOffset || overlap.y < -contactOffset) continue;
                    now.Add((a, b));
                    bool solid = !a.isTrigger && !b.isTrigger;
                    if (!touching.Contains((a, b)))
                    {
                        if (solid)
                        {
                            Host.Send(a.gameObject, "OnCollisionEnter2D", new Collision2D(b.gameObject));
                            Host.Send(b.gameObject, "OnCollisionEnter2D", new Collision2D(a.gameObject));
                        }
                        else
                        {
                            Host.Send(a.gameObject, "OnTriggerEnter2D", b);
                            Host.Send(b.gameObject, "OnTriggerEnter2D", a);
                        }
                    }
                    if (solid) PushOut(a, b);
                }
            }
            foreach ((BoxCollider2D a, BoxCollider2D b) in touching)
            {
                if (now.Contains((a, b)) || a.isTrigger || b.isTrigger) continue;
                Host.Send(a.gameObject, "OnCollisionExit2D", new Collision2D(b.gameObject));
                Host.Send(b.gameObject, "OnCollisionExit2D", new Collision2D(a.gameObject));
            }
            touching = now;
        }

        private static Vector2 Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            Vector2 aMin = a.Min, aMax = a.Max, bMin = b.Min, bMax = b.Max;
            return new Vector2(Math.Min(aMax.x, bMax.x) - Math.Max(aMin.x, bMin.x), Math.Min(aMax.y, bMax.y) - Math.Max(aMin.y, bMin.y));
        }

        /// <summary>
        /// Pushes the body of either box out of the other along the shallower axis and drops its
        /// velocity into the other box.
        /// </summary>
        private static void PushOut(BoxCollider2D a, BoxCollider2D b)
        {
            Rigidbody2D body = a.GetComponent<Rigidbody2D>();
            BoxCollider2D other = b;
            if (body == null)
            {
                body = b.GetComponent<Rigidbody2D>();
                other = a;
            }
            Vector2 overlap = Overlap(a, b);
            if (body == null || overlap.x <= 0 || overlap.y <= 0) return;
            Vector2 away = (Vector2)body.transform.position - (Vector2)other.transform.position;
            Vector2 push = overlap.x < overlap.y
                ? new Vector2(away.x < 0 ? -overlap.x : overlap.x, 0)
                : new Vector2(0, away.y < 0 ? -overlap.y : overlap.y);
            body.transform.position += (Vector3)push;
            if (push.x * body.velocity.x < 0) body.velocity.x = 0;
            if (push.y * body.velocity.y < 0) body.velocity.y = 0;
            if (push.y <= 0) return;
            float friction = 0.4f * -gravity.y * body.gravityScale * Time.deltaTime;
            body.velocity.x = Math.Abs(body.velocity.x) <= friction ? 0 : body.velocity.x - Math.Sign(body.velocity.x) * friction;
        }
    }
}
