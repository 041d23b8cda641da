// Stand-in for Unity's Physics, Rigidbody and the Box/Sphere colliders: bodies move by velocity and gravity; triggers by overlap.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
        internal static readonly HashSet<(Collider, Collider)> s_contacts = new HashSet<(Collider, Collider)>();

        // One fixed step: integrate the bodies, then send the trigger messages.
        internal static void Step(float dt)
        {
            foreach (Rigidbody rb in Engine.s_rigidbodies.ToArray())
                if (!rb.m_destroyed && rb.gameObject.activeInHierarchy) rb.Integrate(dt);
            Engine.s_rigidbodies.RemoveAll(rb => rb.m_destroyed);
            Engine.s_colliders.RemoveAll(c => c.m_destroyed);

            Collider[] live = Engine.s_colliders.Where(c => c.enabled && c.gameObject.activeInHierarchy).ToArray();
            Rigidbody[] bodies = live.Select(c => c.attachedRigidbody).ToArray();
            Bounds[] boxes = live.Select(c => c.bounds).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Length; i++)
                for (int j = i + 1; j < live.Length; j++)
                {
                    Collider a = live[i], b = live[j];
                    // Only pairs with a trigger are tested, so solid colliders pass through each
                    // other and no OnCollision messages are sent. Unity resolves such contacts.
                    if (!(a.isTrigger || b.isTrigger) || (bodies[i] == null && bodies[j] == null)) continue;
                    if (bodies[i] != null && bodies[i] == bodies[j]) continue;
                    if (boxes[i].Intersects(boxes[j]) && a.Overlaps(b)) now.Add(a.m_id < b.m_id ? (a, b) : (b, a));
                }
            foreach (var p in now.ToArray()) Send(p, s_contacts.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var p in s_contacts.ToArray())
                if (!now.Contains(p) && p.Item1 && p.Item2) Send(p, "OnTriggerExit");
            s_contacts.Clear();
            s_contacts.UnionWith(now);
        }

        static void Send((Collider a, Collider b) p, string message)
        {
            Deliver(p.a, p.b, message);
            Deliver(p.b, p.a, message);
        }

        // To the scripts on the collider's object and, when it differs, on its rigidbody's object.
        static void Deliver(Collider self, Collider other, string message)
        {
            if (!self || !other) return;
            var targets = new List<GameObject> { self.gameObject };
            Rigidbody rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != self.gameObject) targets.Add(rb.gameObject);
            foreach (GameObject go in targets)
                foreach (Component c in go.m_components.ToArray())
                    if (c is MonoBehaviour mb && !mb.m_destroyed && go.activeInHierarchy) Engine.CallMessage(mb, message, other);
        }
    }

    public class Rigidbody : Component
    {
        public Rigidbody() { Engine.s_rigidbodies.Add(this); }

        const float MaxAngularVelocity = 7f;

        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool isKinematic;
        public bool useGravity = true;
        public float angularDrag = 0.05f;
        [NonSerialized] Vector3 m_torque;

        // A torque (unit mass and inertia) acting through the next fixed step.
        public void AddTorque(float x, float y, float z) { m_torque += new Vector3(x, y, z); }

        internal void Integrate(float dt)
        {
            Vector3 torque = m_torque;
            m_torque = Vector3.zero;
            if (isKinematic) return;
            if (useGravity) velocity += Physics.gravity * dt;
            angularVelocity += torque * dt;
            angularVelocity *= 1f / (1f + angularDrag * dt);
            if (angularVelocity.magnitude > MaxAngularVelocity) angularVelocity = angularVelocity.normalized * MaxAngularVelocity;
            Transform t = transform;
            t.position += velocity * dt;
            float w = angularVelocity.magnitude;
            if (w > 0f) t.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, angularVelocity) * t.rotation;
        }
    }

    public class Collider : Component
    {
        public Collider() { Engine.s_colliders.Add(this); }

        public bool enabled = true;
        public bool isTrigger;
        public Rigidbody attachedRigidbody { get { return gameObject.GetComponentInParent<Rigidbody>(); } }

        // World axis-aligned bounds.
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        internal virtual bool Overlaps(Collider other)
        {
            if (this is SphereCollider s && other is SphereCollider o)
            {
                float r = s.WorldRadius + o.WorldRadius;
                return (s.bounds.center - o.bounds.center).sqrMagnitude <= r * r;
            }
            if (this is SphereCollider s1) return s1.Touches(other.bounds);
            if (other is SphereCollider s2) return s2.Touches(bounds);
            // Box against box, and box against sphere above, use the world axis-aligned bounds. A
            // turned box therefore reaches further than in Unity, which tests the turned box
            // itself.
            return bounds.Intersects(other.bounds);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        public override Bounds bounds
        {
            get
            {
                Transform t = transform;
                Vector3 e = Vector3.Scale(size, t.lossyScale) * 0.5f;
                Quaternion q = t.rotation;
                // Extents of the turned box along the world axes.
                Vector3 ax = q * new Vector3(e.x, 0f, 0f), ay = q * new Vector3(0f, e.y, 0f), az = q * new Vector3(0f, 0f, e.z);
                var ext = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x),
                                      Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y),
                                      Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
                return new Bounds(t.TransformPoint(center), ext * 2f);
            }
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal float WorldRadius
        {
            get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }
        }
        public override Bounds bounds
        {
            get { float r = WorldRadius; return new Bounds(transform.TransformPoint(center), new Vector3(r, r, r) * 2f); }
        }
        internal bool Touches(Bounds box)
        {
            Vector3 c = bounds.center, lo = box.min, hi = box.max;
            var p = new Vector3(Mathf.Clamp(c.x, lo.x, hi.x), Mathf.Clamp(c.y, lo.y, hi.y), Mathf.Clamp(c.z, lo.z, hi.z));
            float r = WorldRadius;
            return (p - c).sqrMagnitude <= r * r;
        }
    }
}
