// Stand-in for the Unity engine: a plain 2D physics, no more than the game's scripts rest on.
// Bodies fall with gravityScale and are pushed out of solid colliders; colliders are boxes around
// their object; trigger and collision messages go to both sides.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

    /// <summary>
    /// Runs a simple 2D physics step. Each non-kinematic body falls and moves. It is then pushed
    /// out of solid colliders along the shallower axis, and its velocity on that axis is zeroed.
    /// Every collider pair with at least one body is then checked for enter, stay and exit
    /// messages, and the contacts are carried over to the next step. Boxes stay axis-aligned
    /// whatever the object's rotation.
    /// </summary>
    public class PhysicsMaterial2D : Object { }

    public class Rigidbody2D : Component {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public bool isKinematic;
        public bool fixedAngle;
        float angularVelocity;

        /// <summary>A force over one step, on a mass of 1.</summary>
        public void AddForce(Vector2 force) { velocity = velocity + force * Physics2D.step; }
        public void AddTorque(float torque) { angularVelocity += torque * Physics2D.step; }

        internal void Move(float dt) {
            velocity = velocity + new Vector2(0f, -9.81f) * (gravityScale * dt);
            transform.position = transform.position + (Vector3) (velocity * dt);
            if (!fixedAngle) transform.angle += angularVelocity * dt;
        }
    }

    public abstract class Collider2D : Behaviour {
        public bool isTrigger;
        /// <summary>
        /// Never read: friction and bounciness have no effect here, unlike Unity's
        /// PhysicsMaterial2D.
        /// </summary>
        public PhysicsMaterial2D sharedMaterial;
        public Vector2 center;

        internal abstract Vector2 halfSize { get; }

        internal Rect box {
            get {
                Vector3 s = transform.lossyScale, p = transform.position;
                var c = new Vector2(p.x + center.x * s.x, p.y + center.y * s.y);
                var h = new Vector2(halfSize.x * Mathf.Abs(s.x), halfSize.y * Mathf.Abs(s.y));
                return new Rect(c.x - h.x, c.y - h.y, c.x + h.x, c.y + h.y);
            }
        }

        internal Rigidbody2D body {
            get {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody2D>() != null) return t.GetComponent<Rigidbody2D>();
                return null;
            }
        }
    }

    public class BoxCollider2D : Collider2D {
        public Vector2 size = new Vector2(1f, 1f);
        internal override Vector2 halfSize { get { return size * 0.5f; } }
    }

    public class CircleCollider2D : Collider2D {
        public float radius = 0.5f;
        internal override Vector2 halfSize { get { return new Vector2(radius, radius); } }
    }

    internal struct Rect {
        public float minX, minY, maxX, maxY;
        public Rect(float minX, float minY, float maxX, float maxY) { this.minX = minX; this.minY = minY; this.maxX = maxX; this.maxY = maxY; }
        public bool Meets(Rect o, float skin = 0f) {
            return minX < o.maxX + skin && o.minX < maxX + skin && minY < o.maxY + skin && o.minY < maxY + skin;
        }
    }

    public class Collision2D {
        public Collider2D collider;
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public struct RaycastHit2D {
        public Collider2D collider;
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class LayerMask {
        public static int NameToLayer(string layerName) { return Host.layers.TryGetValue(layerName, out int layer) ? layer : -1; }
    }

    public static class Physics2D {
        internal const float step = 1f / 60f;
        const float skin = 0.01f;
        internal static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        static List<Collider2D> Colliders(int layerMask = -1) {
            return Host.Objects.Where(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0)
                .SelectMany(g => g.GetComponents<Collider2D>()).Where(c => c.enabled).ToList();
        }

        static Rect Area(Vector2 a, Vector2 b) {
            return new Rect(Mathf.Min(a.x, b.x), Mathf.Min(a.y, b.y), Mathf.Max(a.x, b.x), Mathf.Max(a.y, b.y));
        }

        public static Collider2D[] OverlapAreaAll(Vector2 pointA, Vector2 pointB, int layerMask) {
            Rect area = Area(pointA, pointB);
            return Colliders(layerMask).Where(c => c.box.Meets(area)).ToArray();
        }

        public static Collider2D OverlapArea(Vector2 pointA, Vector2 pointB, int layerMask) {
            return OverlapAreaAll(pointA, pointB, layerMask).FirstOrDefault();
        }

        /// <summary>The nearest collider whose box the segment meets.</summary>
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask) {
            var hit = new RaycastHit2D();
            float nearest = float.MaxValue;
            foreach (Collider2D c in Colliders(layerMask)) {
                Rect r = c.box;
                float enter = 0f, exit = 1f;
                if (Slab(start.x, end.x - start.x, r.minX, r.maxX, ref enter, ref exit)
                    && Slab(start.y, end.y - start.y, r.minY, r.maxY, ref enter, ref exit) && enter < nearest) {
                    nearest = enter;
                    hit.collider = c;
                }
            }
            return hit;
        }

        static bool Slab(float from, float delta, float min, float max, ref float enter, ref float exit) {
            if (delta == 0f) return from >= min && from <= max;
            float t1 = (min - from) / delta, t2 = (max - from) / delta;
            enter = Mathf.Max(enter, Mathf.Min(t1, t2));
            exit = Mathf.Min(exit, Mathf.Max(t1, t2));
            return enter <= exit;
        }

        /// <summary>One step: bodies move and are pushed out of solids, then the contacts are told.</summary>
        internal static void Step() {
            float dt = Time.deltaTime;
            List<Collider2D> colliders = Colliders();
            Dictionary<Collider2D, Rigidbody2D> bodies = colliders.ToDictionary(c => c, c => c.body);
            List<Collider2D> solids = colliders.Where(c => !c.isTrigger).ToList();
            foreach (Rigidbody2D rb in Host.Objects.Where(g => g.activeInHierarchy).Select(g => g.rigidbody2D).Where(b => b != null && !b.isKinematic)) {
                rb.Move(dt);
                foreach (Collider2D own in solids.Where(c => bodies[c] == rb))
                    foreach (Collider2D other in solids.Where(c => bodies[c] != rb))
                        PushOut(rb, own.box, other.box);
            }

            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++) {
                    Collider2D a = colliders[i], b = colliders[j];
                    Rigidbody2D bodyA = bodies[a], bodyB = bodies[b];
                    if ((bodyA == null && bodyB == null) || bodyA == bodyB) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!a.box.Meets(b.box, trigger ? 0f : skin)) continue;
                    now.Add((a, b));
                    bool was = contacts.Contains((a, b)) || contacts.Contains((b, a));
                    if (trigger) Tell(a, b, was ? "OnTriggerStay2D" : "OnTriggerEnter2D");
                    else if (!was) Tell(a, b, "OnCollisionEnter2D");
                }
            foreach (var (a, b) in contacts)
                if (!now.Contains((a, b)) && !now.Contains((b, a)) && a && b && (a.isTrigger || b.isTrigger)) Tell(a, b, "OnTriggerExit2D");
            contacts = now;
        }

        static void PushOut(Rigidbody2D rb, Rect own, Rect other) {
            if (!own.Meets(other)) return;
            float left = own.maxX - other.minX, right = other.maxX - own.minX;
            float down = own.maxY - other.minY, up = other.maxY - own.minY;
            float dx = left < right ? -left : right, dy = down < up ? -down : up;
            if (Mathf.Abs(dx) < Mathf.Abs(dy)) {
                rb.transform.position = rb.transform.position + new Vector3(dx, 0f, 0f);
                rb.velocity = new Vector2(0f, rb.velocity.y);
            } else {
                rb.transform.position = rb.transform.position + new Vector3(0f, dy, 0f);
                rb.velocity = new Vector2(rb.velocity.x, 0f);
            }
        }

        static void Tell(Collider2D a, Collider2D b, string message) {
            bool collision = message == "OnCollisionEnter2D";
            foreach (MonoBehaviour m in a.GetComponents<MonoBehaviour>())
                Host.Call(m, message, collision ? (object) new Collision2D { collider = b } : b);
            foreach (MonoBehaviour m in b.GetComponents<MonoBehaviour>())
                Host.Call(m, message, collision ? (object) new Collision2D { collider = a } : a);
        }
    }
}
