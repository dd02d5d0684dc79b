// Stand-in for Unity's 2D physics (plain: gravity, drag, forces, overlap tests, landing on static tops); not the real Unity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public struct LayerMask
    {
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
        /// <summary>
        /// An unknown layer name is appended to the list and gets a new index here, unlike Unity,
        /// which returns -1 for a name that is not defined.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            if (!names.Contains(layerName)) names.Add(layerName);
            return names.IndexOf(layerName);
        }
        public static int GetMask(params string[] layerNames) => layerNames.Aggregate(0, (m, n) => m | 1 << NameToLayer(n));
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1, drag;
        public bool isKinematic;
        internal Vector2 force;
        public Vector2 position => transform.position;
        /// <summary>
        /// Mass is not modelled here, so both modes act as on a body of mass 1, whereas Unity
        /// divides the force or impulse by the body's mass.
        /// </summary>
        public void AddForce(Vector2 f, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse) velocity += f; else force += f;
        }
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public abstract class Collider2D : Behaviour
    {
        static int nextId;
        [NonSerialized] internal readonly int id = ++nextId;
        public bool isTrigger;
        public Vector2 offset;
        internal Vector2 Center => transform.TransformPoint(offset);
        internal abstract Vector2 Half { get; }
        internal Vector2 Min => Center - Half;
        internal Vector2 Max => Center + Half;
        internal Rigidbody2D Body => GetComponentInParent<Rigidbody2D>();
        public bool IsTouchingLayers(int layerMask = -1) => Physics2D.TouchingOf(this).Any(o => (layerMask & 1 << o.gameObject.layer) != 0);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 Half { get { Vector3 s = transform.lossyScale; return new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2); } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal float Radius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); } }
        internal override Vector2 Half => new Vector2(Radius, Radius);
    }

    /// <summary>
    /// Empty in this stub: no distance constraint is ever applied, unlike Unity's joint.
    /// </summary>
    public class DistanceJoint2D : Behaviour { }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        const float Eps = 1e-4f, LandTolerance = 0.05f;
        static Dictionary<long, (Collider2D a, Collider2D b)> contacts = new Dictionary<long, (Collider2D, Collider2D)>();

        static readonly HashSet<int> ignored = new HashSet<int>();

        internal static void Reset() { gravity = new Vector2(0, -9.81f); contacts.Clear(); ignored.Clear(); }

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            if (ignore) ignored.Add(LayerPair(layer1, layer2)); else ignored.Remove(LayerPair(layer1, layer2));
        }
        static int LayerPair(int a, int b) => Math.Min(a, b) * 32 + Math.Max(a, b);

        internal static IEnumerable<Collider2D> TouchingOf(Collider2D c) =>
            contacts.Values.Where(p => p.a == c || p.b == c).Select(p => p.a == c ? p.b : p.a).ToList();

        static bool Running(Component c) => !c.destroyed && c.gameObject.Live && c.gameObject.activeInHierarchy;

        internal static void Step(float dt)
        {
            var start = new Dictionary<Rigidbody2D, float>();
            foreach (Rigidbody2D b in Engine.components.OfType<Rigidbody2D>().Where(Running).ToList())
            {
                start[b] = b.transform.position.y;
                if (!b.isKinematic)
                {
                    b.velocity += (gravity * b.gravityScale + b.force) * dt;
                    b.velocity *= 1 / (1 + dt * b.drag);
                }
                b.force = Vector2.zero;
                b.transform.position += (Vector3)(b.velocity * dt);
            }

            var colliders = Engine.components.OfType<Collider2D>().Where(c => c.enabled && Running(c)).Select(c => (c, body: c.Body)).ToList();
            var now = new Dictionary<long, (Collider2D a, Collider2D b)>();
            foreach (var (a, ra) in colliders.Where(x => x.body != null).ToList())
                foreach (var (b, rb) in colliders)
                {
                    if ((rb != null && b.id <= a.id) || ra == rb) continue;
                    if (ignored.Contains(LayerPair(a.gameObject.layer, b.gameObject.layer)) || !Overlap(a, b)) continue;
                    now[Key(a, b)] = a.id < b.id ? (a, b) : (b, a);
                    if (a.isTrigger || b.isTrigger) continue;
                    // Only a body overlapping a collider without a Rigidbody2D is moved, and then
                    // only upward onto its top; Unity also pushes bodies out sideways and apart
                    // from each other.
                    if (rb == null) Land(a, b, ra, start);
                }

            var before = contacts;
            contacts = now;
            foreach (var pair in now)
            {
                (Collider2D a, Collider2D b) = pair.Value;
                bool known = before.ContainsKey(pair.Key);
                if (a.isTrigger || b.isTrigger) Notify(a, b, known ? "OnTriggerStay2D" : "OnTriggerEnter2D");
                else if (!known && (Dynamic(a.Body) || Dynamic(b.Body))) Collide(a, b);
            }
            foreach (var pair in before)
            {
                (Collider2D a, Collider2D b) = pair.Value;
                if (!now.ContainsKey(pair.Key) && (a.isTrigger || b.isTrigger)) Notify(a, b, "OnTriggerExit2D");
            }
        }

        static long Key(Collider2D a, Collider2D b) => (long)Math.Min(a.id, b.id) << 32 | (long)Math.Max(a.id, b.id);
        static bool Dynamic(Rigidbody2D b) => b != null && !b.isKinematic;

        static void Land(Collider2D moving, Collider2D ground, Rigidbody2D body, Dictionary<Rigidbody2D, float> start)
        {
            if (body.isKinematic || body.velocity.y > 0 || !start.ContainsKey(body)) return;
            float top = ground.Max.y, bottom = moving.Min.y;
            float moved = body.transform.position.y - start[body];
            if (bottom - moved < top - LandTolerance) return;
            body.transform.position += new Vector3(0, top - bottom, 0);
            if (body.velocity.y < 0) body.velocity = new Vector2(body.velocity.x, 0);
        }

        static IEnumerable<GameObject> Receivers(Collider2D c)
        {
            yield return c.gameObject;
            Rigidbody2D body = c.Body;
            if (body != null && body.gameObject != c.gameObject) yield return body.gameObject;
        }

        static void Notify(Collider2D a, Collider2D b, string message)
        {
            foreach (GameObject go in Receivers(a).ToList()) Engine.SendToObject(go, message, b);
            foreach (GameObject go in Receivers(b).ToList()) Engine.SendToObject(go, message, a);
        }

        static void Collide(Collider2D a, Collider2D b)
        {
            foreach (GameObject go in Receivers(a).ToList()) Engine.SendToObject(go, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
            foreach (GameObject go in Receivers(b).ToList()) Engine.SendToObject(go, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            if (a is CircleCollider2D ca && b is CircleCollider2D cb)
                return (ca.Center - cb.Center).magnitude <= ca.Radius + cb.Radius + Eps;
            if (a is CircleCollider2D || b is CircleCollider2D)
            {
                var circle = (CircleCollider2D)(a is CircleCollider2D ? a : b);
                Collider2D box = circle == a ? b : a;
                Vector2 c = circle.Center, lo = box.Min, hi = box.Max;
                var closest = new Vector2(Mathf.Clamp(c.x, lo.x, hi.x), Mathf.Clamp(c.y, lo.y, hi.y));
                return (closest - c).magnitude <= circle.Radius + Eps;
            }
            Vector2 amin = a.Min, amax = a.Max, bmin = b.Min, bmax = b.Max;
            return amin.x <= bmax.x + Eps && bmin.x <= amax.x + Eps && amin.y <= bmax.y + Eps && bmin.y <= amax.y + Eps;
        }
    }
}
