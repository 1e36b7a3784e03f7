// Stand-in for the Unity engine's colliders, trigger contacts, ray casts and navigation agent.
// Each collider is taken as the axis-aligned box around its shape, placed by its object's transform.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled = true;

        internal abstract (Vector3 center, Vector3 extents) Bounds();

        /// <summary>The world box around a local box of the given center and half size.</summary>
        internal (Vector3, Vector3) Box(Vector3 center, Vector3 half)
        {
            Quaternion q = transform.rotation;
            Vector3 a = q * new Vector3(half.x, 0, 0), b = q * new Vector3(0, half.y, 0), c = q * new Vector3(0, 0, half.z);
            var extents = new Vector3(Math.Abs(a.x) + Math.Abs(b.x) + Math.Abs(c.x), Math.Abs(a.y) + Math.Abs(b.y) + Math.Abs(c.y), Math.Abs(a.z) + Math.Abs(b.z) + Math.Abs(c.z));
            return (transform.position + q * center, extents);
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        internal override (Vector3, Vector3) Bounds() => Box(center, new Vector3(radius, radius, radius));
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
        internal override (Vector3, Vector3) Bounds() => Box(center, size * 0.5f);
    }

    public class CharacterController : Collider
    {
        public Vector3 center;
        public float radius = 0.5f, height = 2;
        internal override (Vector3, Vector3) Bounds() => Box(center, new Vector3(radius, height / 2, radius));
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Enabled() => Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToList();

        /// <summary>Sends OnTriggerEnter to both sides of each pair of colliders that began to overlap.</summary>
        internal static void Step()
        {
            var all = Enabled();
            var now = new List<(Collider, Collider)>();
            // Any two overlapping enabled colliders fire in this stub, unlike Unity, which sends
            // OnTriggerEnter only when at least one of them is a trigger, and which also sends
            // OnTriggerStay and OnTriggerExit.
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                    if (Overlap(all[i].Bounds(), all[j].Bounds())) now.Add((all[i], all[j]));
            touching.IntersectWith(now);
            foreach (var (a, b) in now.Where(touching.Add).ToList())
            {
                foreach (var s in a.gameObject.components.OfType<Behaviour>().ToList()) Engine.Send(s, "OnTriggerEnter", b);
                foreach (var s in b.gameObject.components.OfType<Behaviour>().ToList()) Engine.Send(s, "OnTriggerEnter", a);
            }
        }

        static bool Overlap((Vector3 c, Vector3 e) a, (Vector3 c, Vector3 e) b)
        {
            for (int k = 0; k < 3; k++)
                if (Math.Abs(a.c[k] - b.c[k]) > a.e[k] + b.e[k]) return false;
            return true;
        }

        /// <summary>The nearest enabled collider that the ray enters; one around the origin is not seen.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            float best = float.MaxValue;
            foreach (var c in Enabled())
            {
                var (center, e) = c.Bounds();
                float enter = float.MinValue, exit = float.MaxValue;
                for (int k = 0; k < 3; k++)
                {
                    float o = origin[k] - center[k];
                    if (Math.Abs(d[k]) < 1e-6f)
                    {
                        if (Math.Abs(o) > e[k]) exit = float.MinValue;
                        continue;
                    }
                    float t1 = (-e[k] - o) / d[k], t2 = (e[k] - o) / d[k];
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (enter >= 0 && enter <= exit && enter < best)
                {
                    best = enter;
                    hitInfo.collider = c;
                }
            }
            return hitInfo.collider != null;
        }
    }
}

namespace UnityEngine.AI
{
    /// <summary>Walks its object straight toward destination at speed, turning the way it goes.</summary>
    public class NavMeshAgent : Behaviour
    {
        public Vector3 destination;
        public float speed = 3.5f;

        void Awake() => destination = transform.position;

        /// <summary>
        /// Moves in a straight line and turns at once each frame, unlike Unity's agent, which
        /// follows a path on the baked navigation mesh, accelerates and turns at its angularSpeed.
        /// </summary>
        void Update()
        {
            Vector3 from = transform.position;
            transform.position = Vector3.MoveTowards(from, destination, speed * Time.deltaTime);
            Vector3 way = transform.position - from;
            if (way.magnitude > 0) transform.rotation = Quaternion.LookRotation(way);
        }
    }
}
