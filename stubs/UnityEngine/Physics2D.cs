// Stand-in for the Unity engine's 2D physics (rigidbodies, colliders, raycasts, joints, contact messages).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public partial class PhysicsMaterial2D : Object
    {
        public float friction = 0.4f;
    }

    // Plain body: velocity (units/s) and angularVelocity (degrees/s) move the transform each step.
    // No gravity and no contact response.
    public partial class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float mass = 1f;
        public float angularDrag = 0.05f;
        public Vector2 centerOfMass;
        private Vector2 force;
        private float torque;

        public void AddForce(Vector2 f) { force += f; }
        public void AddTorque(float t) { torque += t; }

        // Forces act for one step: dv = F/m*dt. Torque uses the mass as inertia, giving rad/s^2,
        // turned into degrees/s like angularVelocity.
        internal void Integrate(float dt)
        {
            float m = mass > 0f ? mass : 1f;
            velocity += force * (dt / m);
            angularVelocity += torque / m * Mathf.Rad2Deg * dt;
            force = Vector2.zero;
            torque = 0f;
            angularVelocity *= Mathf.Clamp01(1f - angularDrag * dt);
            Transform t = transform;
            if (velocity.x != 0f || velocity.y != 0f)
                t.position = t.position + new Vector3(velocity.x * dt, velocity.y * dt, 0f);
            if (angularVelocity != 0f)
            {
                Vector3 e = t.eulerAngles;
                e.z += angularVelocity * dt;
                t.eulerAngles = e;
            }
        }
    }

    // Shapes are axis-aligned: centre = position + offset * lossyScale; rotation is ignored.
    public partial class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public PhysicsMaterial2D sharedMaterial;

        internal Vector2 Center
        {
            get
            {
                Vector3 p = transform.position, s = transform.lossyScale;
                return new Vector2(p.x + offset.x * s.x, p.y + offset.y * s.y);
            }
        }

        internal virtual void Aabb(out Vector2 min, out Vector2 max) { min = max = Center; }

        // Nearest entry of a ray (unit dir) into the shape; a ray starting inside hits at 0.
        internal virtual bool Ray(Vector2 o, Vector2 d, out float t)
        {
            Aabb(out Vector2 min, out Vector2 max);
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            for (int a = 0; a < 2; a++)
            {
                float oa = a == 0 ? o.x : o.y, da = a == 0 ? d.x : d.y;
                float lo = a == 0 ? min.x : min.y, hi = a == 0 ? max.x : max.y;
                if (Math.Abs(da) < 1e-9f)
                {
                    if (oa < lo || oa > hi) { t = 0f; return false; }
                    continue;
                }
                float t1 = (lo - oa) / da, t2 = (hi - oa) / da;
                if (t1 > t2) { float k = t1; t1 = t2; t2 = k; }
                if (t1 > tmin) tmin = t1;
                if (t2 < tmax) tmax = t2;
            }
            t = tmin;
            if (tmax < Math.Max(tmin, 0f)) return false;
            if (tmin < 0f) t = 0f;
            return true;
        }

        internal Rigidbody2D Body()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                Rigidbody2D rb = t.GetComponent<Rigidbody2D>();
                if (rb != null) return rb;
            }
            return null;
        }
    }

    public partial class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        internal override void Aabb(out Vector2 min, out Vector2 max)
        {
            Vector2 c = Center;
            Vector3 s = transform.lossyScale;
            float hx = Math.Abs(size.x * s.x) / 2f, hy = Math.Abs(size.y * s.y) / 2f;
            min = new Vector2(c.x - hx, c.y - hy);
            max = new Vector2(c.x + hx, c.y + hy);
        }
    }

    public partial class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal float WorldRadius
        {
            get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); }
        }

        internal override void Aabb(out Vector2 min, out Vector2 max)
        {
            Vector2 c = Center;
            float r = WorldRadius;
            min = new Vector2(c.x - r, c.y - r);
            max = new Vector2(c.x + r, c.y + r);
        }

        internal override bool Ray(Vector2 o, Vector2 d, out float t)
        {
            Vector2 c = Center;
            float r = WorldRadius, mx = o.x - c.x, my = o.y - c.y;
            float b = mx * d.x + my * d.y, cc = mx * mx + my * my - r * r;
            t = 0f;
            if (cc > 0f && b > 0f) return false;
            float disc = b * b - cc;
            if (disc < 0f) return false;
            t = Math.Max(0f, -b - (float)Math.Sqrt(disc));
            return true;
        }
    }

    public partial struct RaycastHit2D
    {
        public Vector2 point;
        public Collider2D collider;
    }

    public partial struct ContactPoint2D
    {
        public Collider2D otherCollider;
    }

    // As received by A: gameObject is B's, contacts[0].otherCollider is A's own collider.
    public partial class Collision2D
    {
        public GameObject gameObject;
        public ContactPoint2D[] contacts;
    }

    public partial class Joint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
    }

    public partial struct JointMotor2D
    {
        public float motorSpeed;
        public float maxMotorTorque;
    }

    public partial class WheelJoint2D : Joint2D
    {
        /// <summary>
        /// InternalStep reads no joint, so connectedBody and the motor have no effect on motion in
        /// this stub, unlike Unity's WheelJoint2D.
        /// </summary>
        public JointMotor2D motor;
        public bool useMotor;
    }

    public static partial class Physics2D
    {
        private struct Pair { public Collider2D a, b; public bool trigger; }

        private sealed class PairComparer : IEqualityComparer<Pair>
        {
            public bool Equals(Pair p, Pair q) =>
                (ReferenceEquals(p.a, q.a) && ReferenceEquals(p.b, q.b)) || (ReferenceEquals(p.a, q.b) && ReferenceEquals(p.b, q.a));
            public int GetHashCode(Pair p) => RuntimeHelpers.GetHashCode(p.a) ^ RuntimeHelpers.GetHashCode(p.b);
        }

        private static HashSet<Pair> touching = new HashSet<Pair>(new PairComparer());

        static Physics2D() { Host.OnReset += () => touching.Clear(); }

        private static List<Collider2D> ActiveColliders()
        {
            List<Collider2D> list = new List<Collider2D>();
            foreach (GameObject go in GameObject.all.ToArray())
            {
                if (go == null || !go.activeInHierarchy) continue;
                foreach (Collider2D c in go.GetComponents<Collider2D>())
                    if (c.enabled) list.Add(c);
            }
            return list;
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            RaycastHit2D best = default;
            float len = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y);
            if (len == 0f) return best;
            Vector2 d = new Vector2(direction.x / len, direction.y / len);
            float bestT = float.PositiveInfinity;
            foreach (Collider2D c in ActiveColliders())
            {
                if (((layerMask >> c.gameObject.layer) & 1) == 0) continue;
                if (c.Ray(origin, d, out float t) && t <= distance && t < bestT)
                {
                    bestT = t;
                    best = new RaycastHit2D { point = new Vector2(origin.x + d.x * t, origin.y + d.y * t), collider = c };
                }
            }
            return best;
        }

        // Run by the host after FixedUpdate: moves bodies, then sends enter/exit messages for pairs
        // of colliders that started or stopped overlapping.
        internal static void InternalStep(float dt)
        {
            foreach (GameObject go in GameObject.all.ToArray())
            {
                if (go == null || !go.activeInHierarchy) continue;
                foreach (Rigidbody2D rb in go.GetComponents<Rigidbody2D>()) rb.Integrate(dt);
            }
            List<Collider2D> cols = ActiveColliders();
            Rigidbody2D[] bodies = new Rigidbody2D[cols.Count];
            for (int i = 0; i < cols.Count; i++) bodies[i] = cols[i].Body();
            HashSet<Pair> now = new HashSet<Pair>(new PairComparer());
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    if (cols[i].gameObject == cols[j].gameObject) continue;
                    if (bodies[i] != null && ReferenceEquals(bodies[i], bodies[j])) continue;
                    // Pairs form even when neither collider has a Rigidbody2D, so two static
                    // colliders send messages to each other here; Unity reports no contacts
                    // between colliders that both lack a Rigidbody2D.
                    if (Overlap(cols[i], cols[j]))
                        now.Add(new Pair { a = cols[i], b = cols[j], trigger = cols[i].isTrigger || cols[j].isTrigger });
                }
            HashSet<Pair> old = touching;
            touching = now;
            // Only Enter2D and Exit2D messages are sent. The OnCollisionStay2D and OnTriggerStay2D
            // messages that Unity sends each step while a pair keeps touching never occur in this
            // stub.
            foreach (Pair p in old)
                if (!now.Contains(p)) { Send(p.a, p.b, false, p.trigger); Send(p.b, p.a, false, p.trigger); }
            foreach (Pair p in now)
                if (!old.Contains(p)) { Send(p.a, p.b, true, p.trigger); Send(p.b, p.a, true, p.trigger); }
        }

        private static bool Overlap(Collider2D a, Collider2D b)
        {
            CircleCollider2D ca = a as CircleCollider2D, cb = b as CircleCollider2D;
            if (ca != null && cb != null)
            {
                Vector2 p = ca.Center, q = cb.Center;
                float r = ca.WorldRadius + cb.WorldRadius, dx = p.x - q.x, dy = p.y - q.y;
                return dx * dx + dy * dy < r * r;
            }
            if (ca != null || cb != null)
            {
                CircleCollider2D c = ca ?? cb;
                (ca != null ? b : a).Aabb(out Vector2 min, out Vector2 max);
                Vector2 p = c.Center;
                float dx = p.x - Math.Clamp(p.x, min.x, max.x), dy = p.y - Math.Clamp(p.y, min.y, max.y), r = c.WorldRadius;
                return dx * dx + dy * dy < r * r;
            }
            a.Aabb(out Vector2 amin, out Vector2 amax);
            b.Aabb(out Vector2 bmin, out Vector2 bmax);
            return amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y;
        }

        // Sends to self's object and, when different, to the object of self's rigidbody.
        private static void Send(Collider2D self, Collider2D other, bool enter, bool trigger)
        {
            if (self == null || self.gameObject == null) return;
            string msg = (trigger ? "OnTrigger" : "OnCollision") + (enter ? "Enter2D" : "Exit2D");
            object arg = other;
            if (!trigger)
                arg = new Collision2D
                {
                    gameObject = (object)other != null ? other.gameObject : null,
                    contacts = new[] { new ContactPoint2D { otherCollider = self } }
                };
            GameObject go = self.gameObject;
            if (go.activeInHierarchy) go.SendMessage(msg, arg, SendMessageOptions.DontRequireReceiver);
            Rigidbody2D rb = self.Body();
            if (rb != null && rb.gameObject != go && rb.gameObject.activeInHierarchy)
                rb.gameObject.SendMessage(msg, arg, SendMessageOptions.DontRequireReceiver);
        }
    }
}
