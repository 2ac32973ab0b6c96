// Stand-in for Unity's physics (not Unity's code), physics-lite: rigidbodies move by their velocity,
// no gravity; world-aligned boxes send OnTriggerEnter / OnCollisionEnter when they start to overlap;
// Physics.Raycast finds the nearest box the ray enters.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    public enum ForceMode { Force, Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1;
        public float angularDrag;
        public bool isKinematic;
        public bool useGravity = true;
        public RigidbodyConstraints constraints;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            velocity += mode == ForceMode.Impulse ? force / mass : force / mass * Time.deltaTime;
        }

        /// <summary>Pushes away from the point, weaker with distance, nothing past the radius.</summary>
        public void AddExplosionForce(float force, Vector3 point, float radius)
        {
            Vector3 away = transform.position - point;
            float d = away.magnitude;
            if (d > radius) return;
            AddForce(away.normalized * force * (1 - d / radius));
        }

        /// <summary>
        /// Only velocity moves the body; angularVelocity, angularDrag and the FreezeRotation flags
        /// have no effect here, unlike in Unity.
        /// </summary>
        internal void Move(float dt)
        {
            if (isKinematic) return;
            Vector3 v = velocity;
            if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0;
            transform.position += v * dt;
        }
    }

    public class Collider : Component
    {
        bool _enabled = true;
        public bool enabled { get { return _enabled; } set { _enabled = value; } }
        public bool isTrigger;

        internal Rigidbody attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                {
                    var rb = t.gameObject.GetComponent<Rigidbody>();
                    if (rb) return rb;
                }
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal bool Bounds(out Vector3 min, out Vector3 max)
        {
            Vector3 scale = transform.lossyScale;
            Vector3 half = Vector3.Scale(size, new Vector3(Math.Abs(scale.x), Math.Abs(scale.y), Math.Abs(scale.z))) / 2;
            Vector3 c = transform.position + Vector3.Scale(center, scale);
            min = c - half;
            max = c + half;
            return half.x > 0 && half.y > 0 && half.z > 0;
        }
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
        public ContactPoint[] contacts { get; internal set; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Transform transform { get { return collider ? collider.transform : null; } }
    }

    public static class Physics
    {
        static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
        /// <summary>The boxes as of the last step, by their near z; queries see these, as in Unity.</summary>
        static List<Box> boxes;
        static float longest;

        internal static void Forget()
        {
            boxes = null;
            touching.Clear();
        }

        struct Box { public BoxCollider Col; public Rigidbody Body; public Vector3 Min, Max; }

        static void Snapshot()
        {
            var list = new List<Box>();
            foreach (var b in Engine.Boxes)
                if (b.enabled && b.gameObject.activeInHierarchy && b.Bounds(out var min, out var max))
                    list.Add(new Box { Col = b, Body = b.attachedRigidbody, Min = min, Max = max });
            boxes = list.OrderBy(b => b.Min.z).ToList();
            longest = boxes.Count == 0 ? 0 : boxes.Max(b => b.Max.z - b.Min.z);
        }

        /// <summary>Moves the bodies, then sends the enter messages of the overlaps that began.</summary>
        internal static void Step()
        {
            foreach (var rb in Engine.Bodies.ToArray())
                if (rb.gameObject.activeInHierarchy) rb.Move(Time.deltaTime);

            Snapshot();
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            var began = new List<(Box, Box)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count && boxes[j].Min.z < boxes[i].Max.z; j++)
                {
                    Box a = boxes[i], b = boxes[j];
                    if (a.Body == null && b.Body == null || a.Body == b.Body) continue;
                    if (a.Min.x >= b.Max.x || b.Min.x >= a.Max.x || a.Min.y >= b.Max.y || b.Min.y >= a.Max.y) continue;
                    var key = a.Col.GetHashCode() < b.Col.GetHashCode() ? (a.Col, b.Col) : (b.Col, a.Col);
                    now.Add(key);
                    if (!touching.Contains(key)) began.Add((a, b));
                }
            // Pairs that stop overlapping just leave the set: no Stay or Exit messages are sent,
            // unlike Unity.
            touching = now;
            foreach (var (a, b) in began)
            {
                if (a.Col.isTrigger || b.Col.isTrigger)
                {
                    Tell(a, "OnTriggerEnter", b.Col);
                    Tell(b, "OnTriggerEnter", a.Col);
                }
                else
                {
                    // One contact at the centre of the overlap box, where Unity reports the actual
                    // contact points; x ranges 0 to 2 and 1 to 3 give x 1.5.
                    var point = new ContactPoint { point = new Vector3(Math.Max(a.Min.x, b.Min.x) + Math.Min(a.Max.x, b.Max.x), Math.Max(a.Min.y, b.Min.y) + Math.Min(a.Max.y, b.Max.y), Math.Max(a.Min.z, b.Min.z) + Math.Min(a.Max.z, b.Max.z)) / 2 };
                    Tell(a, "OnCollisionEnter", new Collision { collider = b.Col, contacts = new[] { point } });
                    Tell(b, "OnCollisionEnter", new Collision { collider = a.Col, contacts = new[] { point } });
                }
            }
        }

        static void Tell(Box box, string message, object arg)
        {
            var targets = box.Col.gameObject.components.OfType<MonoBehaviour>().ToList();
            if (box.Body != null && box.Body.gameObject != box.Col.gameObject) targets.AddRange(box.Body.gameObject.components.OfType<MonoBehaviour>());
            foreach (var mb in targets)
                if (!mb.destroyed && box.Col.gameObject.activeInHierarchy) mb.Send(message, arg);
        }

        static int First(float z)
        {
            int lo = 0, hi = boxes.Count;
            while (lo < hi)
            {
                int mid = (lo + hi) / 2;
                if (boxes[mid].Min.z < z) lo = mid + 1; else hi = mid;
            }
            return lo;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            float best = maxDistance;
            if (boxes == null) Snapshot();
            float near = Math.Min(origin.z, origin.z + d.z * maxDistance), far = Math.Max(origin.z, origin.z + d.z * maxDistance);
            for (int i = First(near - longest); i < boxes.Count && boxes[i].Min.z <= far; i++)
            {
                var box = boxes[i];
                float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
                bool miss = false;
                for (int k = 0; k < 3 && !miss; k++)
                {
                    float o = k == 0 ? origin.x : k == 1 ? origin.y : origin.z;
                    float v = k == 0 ? d.x : k == 1 ? d.y : d.z;
                    float lo = k == 0 ? box.Min.x : k == 1 ? box.Min.y : box.Min.z;
                    float hi = k == 0 ? box.Max.x : k == 1 ? box.Max.y : box.Max.z;
                    if (Math.Abs(v) < 1e-7f) { miss = o < lo || o > hi; continue; }
                    float t1 = (lo - o) / v, t2 = (hi - o) / v;
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (miss || enter > exit || enter <= 0 || enter > best) continue;
                best = enter;
                hitInfo = new RaycastHit { collider = box.Col, distance = enter, point = origin + d * enter };
            }
            return hitInfo.collider != null;
        }
    }
}
