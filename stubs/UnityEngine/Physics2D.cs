// Stand-in for Unity's 2D physics: Rigidbody2D, BoxCollider2D, CircleCollider2D, SpringJoint2D,
// PhysicsMaterial2D and Physics2D. A plain step: gravity, springs, moves, push-out of dynamic bodies
// from solid colliders, collision and trigger messages; no rotation, friction or bounce.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
        public float gravityScale = 1f;
        public PhysicsMaterial2D sharedMaterial;

        /// <summary>
        /// Force mode ignores mass, as if every body weighed 1, while Unity divides the force by
        /// the body's mass.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) =>
            velocity += force * (mode == ForceMode2D.Impulse ? 1f : Time.fixedDeltaTime);
    }

    public class PhysicsMaterial2D : Object
    {
        public float friction = 0.4f;
        public float bounciness;
        public PhysicsMaterial2D(string name = "PhysicsMaterial2D") { this.name = name; }
    }

    public class SpringJoint2D : Behaviour
    {
        public float frequency = 1f;
        public Rigidbody2D connectedBody;
    }

    /// <summary>A box (half extents) or a circle (radius) in world space.</summary>
    internal struct Shape
    {
        public Vector2 center, half;
        public float radius;
        public bool circle;

        /// <summary>Distance between the two outlines: negative while they overlap.</summary>
        public static float Separation(Shape a, Shape b)
        {
            if (a.circle && b.circle) return (a.center - b.center).magnitude - a.radius - b.radius;
            if (a.circle || b.circle)
            {
                var c = a.circle ? a : b;
                var box = a.circle ? b : a;
                var d = c.center - box.center;
                float ox = Math.Abs(d.x) - box.half.x, oy = Math.Abs(d.y) - box.half.y;
                if (ox <= 0 && oy <= 0) return Math.Max(ox, oy) - c.radius;
                return new Vector2(Math.Max(ox, 0), Math.Max(oy, 0)).magnitude - c.radius;
            }
            return Math.Max(Math.Abs(a.center.x - b.center.x) - a.half.x - b.half.x,
                            Math.Abs(a.center.y - b.center.y) - a.half.y - b.half.y);
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                {
                    var rb = t.GetComponent<Rigidbody2D>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        internal Vector2 Center
        {
            get
            {
                var s = transform.localScale;
                return (Vector2)transform.position + new Vector2(offset.x * s.x, offset.y * s.y);
            }
        }

        internal abstract Shape Shape { get; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Shape Shape
        {
            get
            {
                var s = transform.localScale;
                return new Shape { center = Center, half = new Vector2(size.x * Math.Abs(s.x), size.y * Math.Abs(s.y)) / 2 };
            }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Shape Shape
        {
            get
            {
                var s = transform.localScale;
                float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
                return new Shape { center = Center, radius = r, half = new Vector2(r, r), circle = true };
            }
        }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> triggers = new HashSet<(Collider2D, Collider2D)>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        internal static void Clear()
        {
            triggers.Clear();
            contacts.Clear();
        }

        static List<Collider2D> Colliders() =>
            Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled && !c.destroyed).ToList();

        static bool Dynamic(Collider2D c) => c.attachedRigidbody?.bodyType == RigidbodyType2D.Dynamic;

        /// <summary>A collider that contains the point; only a zero direction is used here.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) =>
            new RaycastHit2D { collider = Query(new Shape { center = origin, circle = true }, ~0) };

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) =>
            Query(new Shape { center = point, radius = radius, half = new Vector2(radius, radius), circle = true }, layerMask);

        static Collider2D Query(Shape shape, int layerMask) =>
            Colliders().FirstOrDefault(c => (layerMask & 1 << c.gameObject.layer) != 0 && Shape.Separation(shape, c.Shape) <= 0);

        internal static void Step(float dt)
        {
            var bodies = Host.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null).ToList();
            foreach (var joint in Host.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<SpringJoint2D>()))
            {
                var body = joint?.connectedBody;
                if (body == null || !joint.enabled || body.bodyType != RigidbodyType2D.Dynamic) continue;
                // Pulls only the connected body toward the joint's position, with no rest distance
                // and no damping; Unity's joint keeps a distance and acts on both bodies.
                float w = 2 * (float)Math.PI * joint.frequency;
                body.velocity += ((Vector2)joint.transform.position - (Vector2)body.transform.position) * (w * w * dt);
            }
            foreach (var b in bodies)
            {
                if (b.bodyType == RigidbodyType2D.Static) continue;
                if (b.bodyType == RigidbodyType2D.Dynamic) b.velocity.y += -9.81f * b.gravityScale * dt;
                b.transform.position += (Vector3)(b.velocity * dt);
            }

            var all = Colliders();
            var solid = all.Where(c => !c.isTrigger).ToList();
            var touching = new HashSet<(Collider2D, Collider2D)>();
            foreach (var a in solid.Where(Dynamic))
                foreach (var o in solid)
                {
                    if (Dynamic(o) || o.gameObject == a.gameObject) continue;
                    PushOut(a, o);
                    if (Shape.Separation(a.Shape, o.Shape) <= 0.01f) touching.Add((a, o));
                }
            // Only enter messages are sent for solid contacts here; Unity also sends
            // OnCollisionStay2D and OnCollisionExit2D.
            foreach (var pair in touching.Where(p => !contacts.Contains(p)).ToList())
            {
                Host.Send(pair.Item1.gameObject, "OnCollisionEnter2D", new Collision2D { collider = pair.Item2 });
                Host.Send(pair.Item2.gameObject, "OnCollisionEnter2D", new Collision2D { collider = pair.Item1 });
            }
            contacts = touching;

            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    if (!a.isTrigger && !b.isTrigger || a.gameObject == b.gameObject) continue;
                    Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if (ra == null && rb == null || ra != null && ra == rb) continue;
                    if (Shape.Separation(a.Shape, b.Shape) < 0) now.Add((a, b));
                }
            foreach (var (a, b) in now)
            {
                string message = triggers.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                Host.Send(a.gameObject, message, b);
                Host.Send(b.gameObject, message, a);
            }
            foreach (var (a, b) in triggers.Where(p => !now.Contains(p)).ToList())
            {
                Host.Send(a.gameObject, "OnTriggerExit2D", b);
                Host.Send(b.gameObject, "OnTriggerExit2D", a);
            }
            triggers = now;
        }

        /// <summary>Moves the dynamic collider's body out of the other along the shortest axis.</summary>
        static void PushOut(Collider2D a, Collider2D other)
        {
            Shape s = a.Shape, o = other.Shape;
            var d = s.center - o.center;
            float px = s.half.x + o.half.x - Math.Abs(d.x), py = s.half.y + o.half.y - Math.Abs(d.y);
            if (px <= 0 || py <= 0) return;
            var body = a.attachedRigidbody;
            if (px < py)
            {
                float dir = d.x < 0 ? -1 : 1;
                body.transform.position += new Vector3(dir * px, 0);
                if (body.velocity.x * dir < 0) body.velocity.x = 0;
            }
            else
            {
                float dir = d.y < 0 ? -1 : 1;
                body.transform.position += new Vector3(0, dir * py);
                if (body.velocity.y * dir < 0) body.velocity.y = 0;
            }
        }
    }
}
