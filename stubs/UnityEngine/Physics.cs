// Stand-in for Unity's physics: colliders as boxes, trigger and collision messages, and raycasts.
// Bodies do not move by themselves; Rigidbody and MeshRenderer hold state only.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Host calls Simulate once per frame to test box overlaps, sending trigger enter, stay and
    /// exit messages and a collision enter message to the scripts; rays are tested against boxes
    /// only.
    /// </summary>
    public class Collider : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal Vector3 Min { get { return transform.position + center - size * 0.5f; } }
        internal Vector3 Max { get { return transform.position + center + size * 0.5f; } }
    }

    public class Collision
    {
        public Collider collider { get; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
        internal Collision(Collider other) { collider = other; }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class MeshRenderer : Behaviour { }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public static class Physics
    {
        internal static readonly HashSet<Tuple<BoxCollider, BoxCollider>> contacts = new HashSet<Tuple<BoxCollider, BoxCollider>>();

        static List<BoxCollider> Colliders()
        {
            return Host.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<BoxCollider>()).ToList();
        }

        /// <summary>
        /// Compares every pair of overlapping boxes with the frame before. A pair in contact stays in
        /// contact while the boxes overlap, even if a collider is switched off; a new contact needs
        /// both colliders enabled.
        /// </summary>
        internal static void Simulate()
        {
            List<BoxCollider> cols = Colliders();
            var now = new HashSet<Tuple<BoxCollider, BoxCollider>>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    BoxCollider a = cols[i], b = cols[j];
                    var key = Tuple.Create(a, b);
                    bool was = contacts.Contains(key);
                    // Unlike Unity, which sends contact and trigger messages only when one side
                    // has a Rigidbody, any two boxes on different objects report here, and a pair
                    // that is not a trigger gets OnCollisionEnter only, never OnCollisionStay or
                    // OnCollisionExit.
                    if (a.gameObject == b.gameObject || !(was || a.enabled && b.enabled) || !Overlap(a, b)) continue;
                    now.Add(key);
                    if (a.isTrigger || b.isTrigger) Notify(a, b, was ? "OnTriggerStay" : "OnTriggerEnter");
                    else if (!was)
                    {
                        Send(a.gameObject, "OnCollisionEnter", new Collision(b));
                        Send(b.gameObject, "OnCollisionEnter", new Collision(a));
                    }
                }
            foreach (var gone in contacts.Where(k => !now.Contains(k)).ToList())
                if (gone.Item1.isTrigger || gone.Item2.isTrigger) Notify(gone.Item1, gone.Item2, "OnTriggerExit");
            contacts.Clear();
            contacts.UnionWith(now);
        }

        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            Vector3 aMin = a.Min, aMax = a.Max, bMin = b.Min, bMax = b.Max;
            for (int i = 0; i < 3; i++) if (aMax[i] <= bMin[i] || bMax[i] <= aMin[i]) return false;
            return true;
        }

        static void Notify(Collider a, Collider b, string message)
        {
            Send(a.gameObject, message, b);
            Send(b.gameObject, message, a);
        }

        static void Send(GameObject g, string message, object other)
        {
            if (!g || !g.activeInHierarchy) return;
            foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList()) Host.Call(mb, message, other);
        }

        /// <summary>The nearest enabled box that the ray enters ahead of its origin; the ray has no length limit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
        {
            hit = default(RaycastHit);
            float best = float.PositiveInfinity;
            foreach (BoxCollider c in Colliders().Where(c => c.enabled))
            {
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                Vector3 min = c.Min, max = c.Max;
                for (int i = 0; i < 3; i++)
                {
                    if (Math.Abs(direction[i]) < 1e-9f)
                    {
                        if (origin[i] < min[i] || origin[i] > max[i]) far = float.NegativeInfinity;
                        continue;
                    }
                    float t1 = (min[i] - origin[i]) / direction[i], t2 = (max[i] - origin[i]) / direction[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near >= 0 && near < best)
                {
                    best = near;
                    hit = new RaycastHit { collider = c, point = origin + direction * near, distance = near * direction.magnitude };
                }
            }
            return hit.collider != null;
        }

        /// <summary>As above, but only a box that the ray enters within maxDistance.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            if (Raycast(origin, direction, out hit) && hit.distance <= maxDistance) return true;
            hit = default(RaycastHit);
            return false;
        }
    }
}
