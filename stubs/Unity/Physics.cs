// Stand-in for Unity's physics (UnityEngine): plain, no physics engine is rebuilt: bodies integrate
// gravity, force and drag, rest on the triangles of solid mesh colliders (and fall where none lie
// beneath, e.g. through the hole cut in the ground), and trigger pairs get Enter/Stay/Exit messages.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    // Set by the scene, as in the inspector: a frozen axis keeps its position.
    [Flags] public enum RigidbodyConstraints { FreezePositionY = 4 }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        const float RestTolerance = 0.05f;

        // Trigger pairs overlapping after the last step, in the order they began.
        static readonly List<(Collider, Collider)> contactOrder = new List<(Collider, Collider)>();

        internal static void Reset() => contactOrder.Clear();

        // Called by Core once per fixed step, after every FixedUpdate.
        internal static void Simulate(float dt)
        {
            var tris = new Dictionary<MeshCollider, Vector3[]>(ReferenceEqualityComparer.Instance);
            var ground = new List<MeshCollider>();
            foreach (var mc in Object.FindObjectsOfType<MeshCollider>())
                if (mc.enabled && !mc.isTrigger && mc.sharedMesh != null) ground.Add(mc);

            foreach (var rb in Object.FindObjectsOfType<Rigidbody>())
            {
                if (rb.isKinematic) { rb.force = Vector3.zero; continue; }
                Step(rb, dt, ground, tris);
            }
            Triggers(tris);
        }

        static void Step(Rigidbody rb, float dt, List<MeshCollider> ground, Dictionary<MeshCollider, Vector3[]> tris)
        {
            Vector3 v = rb.velocity;
            if (rb.useGravity) v += gravity * dt;
            if (rb.mass > 0) v += rb.force / rb.mass * dt;
            rb.force = Vector3.zero;
            v *= 1f / (1f + rb.drag * dt);
            if ((rb.constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0;

            Vector3 pos = rb.position;
            var sc = rb.GetComponent<SphereCollider>();
            // Distance from the body's position down to its bottom.
            float lift = sc != null ? pos.y - sc.WorldCenter.y + sc.WorldRadius : 0f;
            float prevBottom = pos.y - lift;
            pos += v * dt;

            float best = float.NegativeInfinity;
            foreach (var mc in ground)
            {
                if (ReferenceEquals(mc.gameObject, rb.gameObject)) continue;
                Vector3[] w = WorldTriangles(mc, tris);
                for (int i = 0; i + 2 < w.Length; i += 3)
                    if (SurfaceY(w[i], w[i + 1], w[i + 2], pos.x, pos.z, out float y)
                        && y <= prevBottom + RestTolerance && y > best) best = y;
            }
            if (pos.y - lift < best)
            {
                pos.y = best + lift;
                if (v.y < 0) v.y = 0;
            }
            rb.velocity = v;
            rb.position = pos;
        }

        // World-space corners of every triangle, three per triangle; computed once per step.
        static Vector3[] WorldTriangles(MeshCollider mc, Dictionary<MeshCollider, Vector3[]> cache)
        {
            if (cache.TryGetValue(mc, out var w)) return w;
            Mesh m = mc.sharedMesh;
            if (m == null) return cache[mc] = new Vector3[0];
            var t = mc.transform;
            var verts = new Vector3[m.verts.Length];
            for (int i = 0; i < verts.Length; i++) verts[i] = t.TransformPoint(m.verts[i]);
            int n = m.tris.Length / 3 * 3;
            w = new Vector3[n];
            for (int i = 0; i < n; i++)
            {
                int k = m.tris[i];
                w[i] = k >= 0 && k < verts.Length ? verts[k] : new Vector3(float.NaN, float.NaN, float.NaN);
            }
            return cache[mc] = w;
        }

        // Height of the triangle's plane at (x, z), if the triangle's XZ projection contains that point.
        static bool SurfaceY(Vector3 a, Vector3 b, Vector3 c, float x, float z, out float y)
        {
            y = 0;
            float d = (b.z - c.z) * (a.x - c.x) + (c.x - b.x) * (a.z - c.z);
            if (!(Math.Abs(d) > 1e-9f)) return false; // vertical, degenerate or NaN
            float u = ((b.z - c.z) * (x - c.x) + (c.x - b.x) * (z - c.z)) / d;
            float v = ((c.z - a.z) * (x - c.x) + (a.x - c.x) * (z - c.z)) / d;
            const float e = -1e-5f;
            if (u < e || v < e || 1 - u - v < e) return false;
            y = u * a.y + v * b.y + (1 - u - v) * c.y;
            return true;
        }

        static void Triggers(Dictionary<MeshCollider, Vector3[]> tris)
        {
            var cols = new List<Collider>();
            foreach (var c in Object.FindObjectsOfType<Collider>()) if (c.enabled) cols.Add(c);
            var bodies = cols.ConvertAll(c => c.attachedRigidbody);

            var now = new HashSet<(Collider, Collider)>(PairComparer.Instance);
            var order = new List<(Collider, Collider)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    if (!a.isTrigger && !b.isTrigger) continue;
                    Rigidbody ra = bodies[i], rb = bodies[j];
                    if (ra == null && rb == null) continue;
                    if (ra != null && ReferenceEquals(ra, rb)) continue;
                    if (!Overlap(a, b, tris)) continue;
                    var p = (a, b);
                    if (now.Add(p)) order.Add(p);
                }

            // Pairs that parted (or lost a collider) get Exit; the rest Stay, new ones Enter.
            var prevOrder = new List<(Collider, Collider)>(contactOrder);
            var prev = new HashSet<(Collider, Collider)>(prevOrder, PairComparer.Instance);
            contactOrder.Clear();
            contactOrder.AddRange(order);
            foreach (var p in prevOrder)
                if (!now.Contains(p) && p.Item1 != null && p.Item2 != null) Send("OnTriggerExit", p);
            foreach (var p in order) Send(prev.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter", p);
        }

        static void Send(string msg, (Collider a, Collider b) p)
        {
            if (p.a == null || p.b == null) return; // destroyed by an earlier handler
            p.a.SendMessage(msg, p.b, SendMessageOptions.DontRequireReceiver);
            if (p.a == null || p.b == null) return;
            p.b.SendMessage(msg, p.a, SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>
        /// Only two kinds of pair can overlap here: sphere with sphere, and sphere with mesh; every
        /// other pair gives false. Unity tests the real shapes against each other.
        /// </summary>
        static bool Overlap(Collider a, Collider b, Dictionary<MeshCollider, Vector3[]> tris)
        {
            if (a is SphereCollider sa && b is SphereCollider sb)
                return Vector3.Distance(sa.WorldCenter, sb.WorldCenter) <= sa.WorldRadius + sb.WorldRadius;
            if (a is SphereCollider s1 && b is MeshCollider m1) return SphereMesh(s1, m1, tris);
            if (a is MeshCollider m2 && b is SphereCollider s2) return SphereMesh(s2, m2, tris);
            return false;
        }

        /// <summary>
        /// A sphere meets a mesh only when its center is within the radius straight above or below
        /// a triangle whose XZ projection holds the center. Unity uses the nearest point on the
        /// surface, so a sphere touching a triangle's edge from the side counts there but not here.
        /// </summary>
        static bool SphereMesh(SphereCollider s, MeshCollider m, Dictionary<MeshCollider, Vector3[]> tris)
        {
            if (m.sharedMesh == null) return false;
            Vector3 c = s.WorldCenter;
            float r = s.WorldRadius;
            Vector3[] w = WorldTriangles(m, tris);
            for (int i = 0; i + 2 < w.Length; i += 3)
                if (SurfaceY(w[i], w[i + 1], w[i + 2], c.x, c.z, out float y) && Math.Abs(c.y - y) <= r) return true;
            return false;
        }

        // Unordered pair of colliders, compared by reference.
        sealed class PairComparer : IEqualityComparer<(Collider, Collider)>
        {
            internal static readonly PairComparer Instance = new PairComparer();
            public bool Equals((Collider, Collider) p, (Collider, Collider) q) =>
                (ReferenceEquals(p.Item1, q.Item1) && ReferenceEquals(p.Item2, q.Item2))
                || (ReferenceEquals(p.Item1, q.Item2) && ReferenceEquals(p.Item2, q.Item1));
            public int GetHashCode((Collider, Collider) p) =>
                RuntimeHelpers.GetHashCode(p.Item1) ^ RuntimeHelpers.GetHashCode(p.Item2);
        }
    }

    public class Rigidbody : Component
    {
        public float mass = 1f, drag;
        public bool useGravity = true, isKinematic;
        public Vector3 velocity;
        public RigidbodyConstraints constraints;
        internal Vector3 force; // accumulated until the next step

        /// <summary>
        /// Reads and writes the transform directly, so a new position shows at once. In Unity,
        /// Rigidbody.position moves the body, and the transform follows only after the next physics
        /// step.
        /// </summary>
        public Vector3 position { get => transform.position; set => transform.position = value; }

        public void AddForce(Vector3 force)
        {
            if (isKinematic) return;
            this.force += force;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        /// <summary>
        /// This SphereCollider has no center offset, so the sphere always sits at the transform's
        /// position. Unity's SphereCollider adds its center property, which is in local space.
        /// </summary>
        internal Vector3 WorldCenter => transform.position;
        internal float WorldRadius
        {
            get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }
        }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
    }

    public class Mesh : Object
    {
        internal Vector3[] verts = new Vector3[0];
        internal int[] tris = new int[0];

        public Vector3[] vertices
        {
            get => (Vector3[])verts.Clone();
            set => verts = value == null ? new Vector3[0] : (Vector3[])value.Clone();
        }

        public int[] triangles
        {
            // This property is write-only here. Unity's Mesh.triangles also has a getter that
            // returns a copy of the indices.
            set => tris = value == null ? new int[0] : (int[])value.Clone();
        }

        // Used by Core's Instantiate.
        internal Mesh Copy() => new Mesh { verts = (Vector3[])verts.Clone(), tris = (int[])tris.Clone(), name = name };
    }

    public class MeshFilter : Component
    {
        Mesh m;
        /// <summary>
        /// Returns the same object as sharedMesh. In Unity, reading mesh copies a shared mesh into
        /// an instance, so edits to it don't reach other filters.
        /// </summary>
        public Mesh mesh { get => m; set => m = value; }
        public Mesh sharedMesh { get => m; set => m = value; }
    }
}
