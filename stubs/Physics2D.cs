// Stand-in for the engine's 2D physics, plain: bodies moved by velocity and gravity, stopped by
// solid colliders that have no moving body, contact messages, and overlap and ray queries.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f, mass = 1f;
        public bool isKinematic;
        internal Vector2 force;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }
        /// <summary>
        /// The position changes at once. Unity's MovePosition moves the body during the next
        /// physics step instead.
        /// </summary>
        public void MovePosition(Vector2 p) => position = p;
        public void AddForce(Vector2 f, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse) velocity += f / mass;
            else force += f;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public Rigidbody2D attachedRigidbody => gameObject.GetComponentInParent<Rigidbody2D>();
        internal Vector2 Center => transform.position + Vector3.Scale(transform.lossyScale, offset);
        internal virtual Vector2 Half => Vector2.zero;
        internal virtual float Radius => -1f; // below 0: a box
        public Bounds bounds => new Bounds(Center, Half * 2f);
        internal bool Live => !destroyed && enabled && gameObject.activeInHierarchy;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 Half { get { Vector3 s = transform.lossyScale; return new Vector2(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y)) * 0.5f; } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override float Radius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); } }
        internal override Vector2 Half => new Vector2(Radius, Radius);
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        public static bool queriesStartInColliders = true;
        public const int DefaultRaycastLayers = ~(1 << 2);
        const float skin = 0.02f;
        static Dictionary<(Collider2D, Collider2D), bool> contacts = new Dictionary<(Collider2D, Collider2D), bool>();

        internal static void Reset() { contacts.Clear(); queriesStartInColliders = true; }

        static List<T> All<T>() where T : Component
        {
            var list = new List<T>();
            foreach (GameObject o in Engine.objects.ToArray())
                if (o.activeInHierarchy)
                    foreach (Component c in o.components)
                        if (c is T t && !c.destroyed) list.Add(t);
            return list;
        }

        static List<Collider2D> Live(int mask) => All<Collider2D>().FindAll(c => c.enabled && (mask & (1 << c.gameObject.layer)) != 0);

        static float Gap(Collider2D c, Vector2 p)
        {
            Vector2 d = p - c.Center;
            if (c.Radius >= 0) return d.magnitude - c.Radius;
            Vector2 h = c.Half;
            float dx = Math.Abs(d.x) - h.x, dy = Math.Abs(d.y) - h.y;
            return dx > 0 || dy > 0 ? new Vector2(Math.Max(dx, 0), Math.Max(dy, 0)).magnitude : Math.Max(dx, dy);
        }

        static bool Touch(Collider2D a, Collider2D b, float tolerance)
        {
            if (a.Radius >= 0) return Gap(b, a.Center) <= a.Radius + tolerance;
            if (b.Radius >= 0) return Gap(a, b.Center) <= b.Radius + tolerance;
            Vector2 d = a.Center - b.Center, h = a.Half + b.Half;
            return Math.Abs(d.x) <= h.x + tolerance && Math.Abs(d.y) <= h.y + tolerance;
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
        {
            Collider2D[] all = OverlapCircleAll(point, radius, layerMask);
            return all.Length > 0 ? all[0] : null;
        }
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
            => Live(layerMask).FindAll(c => Gap(c, point) <= radius).ToArray();

        /// <summary>
        /// The angle argument is ignored, so the box is always axis-aligned here, unlike Unity,
        /// which rotates it by that angle.
        /// </summary>
        public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle, int layerMask = DefaultRaycastLayers)
            => Live(layerMask).FindAll(c =>
            {
                Vector2 d = c.Center - point;
                float dx = Math.Max(Math.Abs(d.x) - size.x / 2, 0), dy = Math.Max(Math.Abs(d.y) - size.y / 2, 0);
                return c.Radius >= 0 ? new Vector2(dx, dy).magnitude <= c.Radius : dx <= c.Half.x && dy <= c.Half.y;
            }).ToArray();

        public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers)
            => Live(layerMask).Find(c => Gap(c, point) <= 0);

        // Marches along the ray; a collider the ray starts in is skipped unless queriesStartInColliders.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            Vector2 dir = direction.normalized;
            var found = new RaycastHit2D { distance = float.PositiveInfinity };
            // An infinite distance is capped at 1000 units, and the hit distance is only as exact
            // as the 0.01 step of the march below. Unity has no such cap and computes the hit
            // directly.
            float reach = float.IsInfinity(distance) ? 1000f : distance;
            foreach (Collider2D c in Live(layerMask))
            {
                if (Gap(c, origin) <= 0 && !queriesStartInColliders) continue;
                for (float t = 0; t <= reach && t < found.distance; t += 0.01f)
                {
                    if (Gap(c, origin + dir * t) <= 0)
                    {
                        found = new RaycastHit2D { collider = c, distance = t };
                        break;
                    }
                }
            }
            return found.collider == null ? default : found;
        }

        static bool Solid(Collider2D c) => !c.isTrigger && (c.attachedRigidbody == null || c.attachedRigidbody.isKinematic);

        // One fixed step: move every body, stop dynamic ones at solid colliders, then send contacts.
        internal static void Simulate(float dt)
        {
            List<Collider2D> colliders = All<Collider2D>().FindAll(c => c.enabled);
            foreach (Rigidbody2D rb in All<Rigidbody2D>())
            {
                if (rb.isKinematic) { rb.position += rb.velocity * dt; continue; }
                rb.velocity += rb.force / rb.mass * dt + new Vector2(0, -9.81f * rb.gravityScale * dt);
                rb.force = Vector2.zero;
                List<Collider2D> own = colliders.FindAll(c => !c.isTrigger && c.attachedRigidbody == rb);
                List<Collider2D> walls = colliders.FindAll(c => Solid(c) && c.attachedRigidbody != rb);
                // Already inside a wall: out by the shallower side first.
                foreach (Collider2D mine in own)
                    foreach (Collider2D wall in walls)
                    {
                        Vector2 d = mine.Center - wall.Center, h = mine.Half + wall.Half;
                        float dx = h.x - Math.Abs(d.x), dy = h.y - Math.Abs(d.y);
                        if (dx <= 1e-4f || dy <= 1e-4f) continue;
                        rb.position += dy <= dx ? new Vector2(0, d.y >= 0 ? dy : -dy) : new Vector2(d.x >= 0 ? dx : -dx, 0);
                    }
                for (int axis = 0; axis < 2; axis++)
                {
                    float move = (axis == 0 ? rb.velocity.x : rb.velocity.y) * dt;
                    rb.position += axis == 0 ? new Vector2(move, 0) : new Vector2(0, move);
                    foreach (Collider2D mine in own)
                        foreach (Collider2D wall in walls)
                        {
                            Vector2 d = mine.Center - wall.Center, h = mine.Half + wall.Half;
                            float dx = h.x - Math.Abs(d.x), dy = h.y - Math.Abs(d.y);
                            if (dx <= 1e-4f || dy <= 1e-4f) continue;
                            float depth = axis == 0 ? dx : dy;
                            rb.position += axis == 0 ? new Vector2(move > 0 ? -depth : depth, 0) : new Vector2(0, move > 0 ? -depth : depth);
                            rb.velocity = axis == 0 ? new Vector2(0, rb.velocity.y) : new Vector2(rb.velocity.x, 0);
                        }
                }
            }
            Contacts(colliders.FindAll(c => c.Live));
        }

        static void Contacts(List<Collider2D> colliders)
        {
            var now = new Dictionary<(Collider2D, Collider2D), bool>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Rigidbody2D ra = a.attachedRigidbody, rbb = b.attachedRigidbody;
                    // Pairs sharing a body or with no body at all are skipped, as in Unity.
                    // However, a kinematic body here also gets collision messages against static
                    // and other kinematic colliders, which Unity sends only when full kinematic
                    // contacts are turned on.
                    if ((ra == null && rbb == null) || ra == rbb) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (Touch(a, b, trigger ? 0f : skin)) now[(a, b)] = trigger;
                }
            // A step's exits go before its enters and stays: a flag cleared on leaving one collider is
            // set again by another one still touched.
            foreach (var pair in contacts)
                if (!now.ContainsKey(pair.Key)) Send(pair.Key, pair.Value, "Exit");
            foreach (var pair in now)
                Send(pair.Key, pair.Value, contacts.ContainsKey(pair.Key) ? "Stay" : "Enter");
            contacts = now;
        }

        static void Send((Collider2D a, Collider2D b) pair, bool trigger, string phase)
        {
            void To(Collider2D self, Collider2D other)
            {
                if (self.destroyed || other.destroyed) return;
                if (trigger) self.gameObject.SendMessage("OnTrigger" + phase + "2D", other);
                else self.gameObject.SendMessage("OnCollision" + phase + "2D", new Collision2D { collider = other });
            }
            To(pair.a, pair.b);
            To(pair.b, pair.a);
        }
    }
}
