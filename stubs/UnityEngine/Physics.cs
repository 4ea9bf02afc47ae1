// Stand-in for the Unity engine: plain physics. Bodies move by their velocity with no gravity or
// drag; the only collision response is that a body whose move would make one of its solid colliders
// begin to overlap a solid collider on no body (a wall) stays where it was and stops. Colliders are
// axis-aligned boxes and spheres that report when they begin to overlap, and rays and lines are
// cast against them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;

        /// <summary>Changes the velocity at once by force / mass over one physics step.</summary>
        public void AddForce(Vector3 force)
        {
            velocity += force / mass * Time.fixedDeltaTime;
        }
    }

    public abstract class Collider : Component
    {
        bool isEnabled = true;
        public bool isTrigger;

        public bool enabled
        {
            get { return isEnabled; }
            set { isEnabled = value; Engine.changes++; }
        }

        // The world-space shape, worked out again by Refresh once the transform has moved: a box
        // (centre, half extents) or a sphere (centre, radius); and the body it belongs to.
        [NonSerialized] internal Vector3 worldCenter, extents;
        [NonSerialized] internal float worldRadius;
        [NonSerialized] internal Rigidbody body;
        [NonSerialized] int refreshedAt = -1;

        internal virtual bool IsSphere { get { return false; } }

        internal void Refresh()
        {
            if (refreshedAt == transform.stamp) return;
            refreshedAt = transform.stamp;
            Shape();
        }

        internal abstract void Shape();

        internal void FindBody()
        {
            body = null;
            for (Transform t = transform; t != null && body == null; t = t.parent)
                body = t.GetComponent<Rigidbody>();
        }

        internal bool Contains(Vector3 p)
        {
            Vector3 d = p - worldCenter, e = extents;
            if (IsSphere) return d.magnitude < worldRadius;
            return Math.Abs(d.x) < e.x && Math.Abs(d.y) < e.y && Math.Abs(d.z) < e.z;
        }

        // Nearest point on the shape to p.
        internal Vector3 Closest(Vector3 p)
        {
            Vector3 c = worldCenter, e = extents;
            if (IsSphere)
            {
                Vector3 d = p - c;
                return d.magnitude <= worldRadius ? p : c + d.normalized * worldRadius;
            }
            return new Vector3(Mathf.Clamp(p.x, c.x - e.x, c.x + e.x), Mathf.Clamp(p.y, c.y - e.y, c.y + e.y), Mathf.Clamp(p.z, c.z - e.z, c.z + e.z));
        }

        internal bool Overlaps(Collider other)
        {
            Vector3 d = other.worldCenter - worldCenter, e = extents + other.extents;
            if (Math.Abs(d.x) >= e.x || Math.Abs(d.y) >= e.y || Math.Abs(d.z) >= e.z) return false;
            if (IsSphere) return (other.Closest(worldCenter) - worldCenter).magnitude < worldRadius;
            return !other.IsSphere || other.Overlaps(this);
        }

        // Distance along the ray (direction of length 1) to where it enters the shape, or -1.
        internal float Cast(Vector3 origin, Vector3 direction)
        {
            Vector3 c = worldCenter, e = extents;
            if (IsSphere)
            {
                Vector3 o = origin - c;
                float b = Vector3.Dot(o, direction), disc = b * b - (Vector3.Dot(o, o) - worldRadius * worldRadius);
                if (disc < 0) return -1;
                float t = -b - (float)Math.Sqrt(disc);
                return t >= 0 ? t : -1;
            }
            float near = 0, far = float.MaxValue;
            if (!Slab(origin.x - c.x, direction.x, e.x, ref near, ref far) || !Slab(origin.y - c.y, direction.y, e.y, ref near, ref far)
                || !Slab(origin.z - c.z, direction.z, e.z, ref near, ref far)) return -1;
            return near;
        }

        // Narrows [near, far] to where the ray lies between the box's two faces on one axis.
        static bool Slab(float o, float d, float e, ref float near, ref float far)
        {
            if (Math.Abs(d) < 1e-9f) return Math.Abs(o) <= e;
            float t1 = (-e - o) / d, t2 = (e - o) / d;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override void Shape()
        {
            Vector3 scale = transform.lossyScale, s = Vector3.Scale(scale, size) / 2;
            worldCenter = transform.position + Vector3.Scale(scale, center);
            extents = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal override bool IsSphere { get { return true; } }

        internal override void Shape()
        {
            Vector3 s = transform.lossyScale;
            worldCenter = transform.position + Vector3.Scale(s, center);
            worldRadius = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            extents = new Vector3(worldRadius, worldRadius, worldRadius);
        }
    }

    public class Collision
    {
        public GameObject gameObject { get; }

        internal Collision(GameObject other) { gameObject = other; }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;

        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics
    {
        // Every layer but Ignore Raycast (2).
        const int DefaultRaycastLayers = ~(1 << 2);
        internal static HashSet<(int, int)> touching = new HashSet<(int, int)>();

        static List<Collider> colliders = new List<Collider>();
        static int listedAt = -1;

        // Enabled colliders on active objects, listed again only after objects or colliders change.
        static List<Collider> Colliders()
        {
            if (listedAt != Engine.changes)
            {
                listedAt = Engine.changes;
                colliders = new List<Collider>();
                foreach (GameObject go in Engine.objects)
                    if (!go.destroyed && go.activeInHierarchy)
                        foreach (Component c in go.components)
                            if (c is Collider col && col.enabled)
                            {
                                col.FindBody();
                                colliders.Add(col);
                            }
            }
            foreach (Collider c in colliders) c.Refresh();
            return colliders;
        }

        /// <summary>
        /// Moves bodies by their velocity, taking back and stopping a move that runs into a wall, then
        /// sends OnTriggerEnter or OnCollisionEnter for each pair, at least one with a body, that has
        /// begun to overlap.
        /// </summary>
        internal static void Step()
        {
            List<Collider> all = Colliders();
            List<Collider> walls = all.FindAll(c => c.body == null && !c.isTrigger);
            foreach (GameObject go in Engine.objects)
                if (!go.destroyed && go.activeInHierarchy)
                {
                    Rigidbody body = go.GetComponent<Rigidbody>();
                    if (body == null || body.velocity.Equals(Vector3.zero)) continue;
                    Vector3 from = go.transform.position;
                    List<(Collider, Collider)> before = WallsTouched(body, all, walls);
                    go.transform.position += body.velocity * Time.fixedDeltaTime;
                    if (WallsTouched(body, all, walls).Exists(pair => !before.Contains(pair)))
                    {
                        go.transform.position = from;
                        body.velocity = Vector3.zero;
                    }
                }
            all = Colliders();
            List<(Collider, Collider)> began = new List<(Collider, Collider)>();
            HashSet<(int, int)> now = new HashSet<(int, int)>();
            foreach (Collider a in all)
            {
                if (a.body == null) continue;
                foreach (Collider b in all)
                {
                    if (a.body == b.body) continue;
                    (int, int) key = a.id < b.id ? (a.id, b.id) : (b.id, a.id);
                    if (now.Contains(key) || !a.Overlaps(b)) continue;
                    now.Add(key);
                    if (!touching.Contains(key)) began.Add((a, b));
                }
            }
            touching = now;
            foreach ((Collider a, Collider b) in began)
            {
                if (a.isTrigger || b.isTrigger)
                {
                    Tell(a.gameObject, "OnTriggerEnter", b);
                    Tell(b.gameObject, "OnTriggerEnter", a);
                }
                else
                {
                    Tell(a.gameObject, "OnCollisionEnter", new Collision(b.gameObject));
                    Tell(b.gameObject, "OnCollisionEnter", new Collision(a.gameObject));
                }
            }
        }

        // Each pair of one of the body's solid colliders and a wall that it overlaps.
        static List<(Collider, Collider)> WallsTouched(Rigidbody body, List<Collider> all, List<Collider> walls)
        {
            List<(Collider, Collider)> pairs = new List<(Collider, Collider)>();
            foreach (Collider c in all)
                if (c.body == body && !c.isTrigger)
                {
                    c.Refresh();
                    foreach (Collider wall in walls)
                        if (c.Overlaps(wall)) pairs.Add((c, wall));
                }
            return pairs;
        }

        static void Tell(GameObject go, string message, object arg)
        {
            if (go.destroyed || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour m) Engine.Send(m, message, arg);
        }

        /// <summary>
        /// The nearest collider on a layer in the mask that the ray enters within maxDistance;
        /// colliders that hold the ray's origin are skipped.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            float best = float.MaxValue;
            // The box around the cast part of the ray rules out most colliders at once.
            Vector3 end = ray.origin + ray.direction * maxDistance;
            Vector3 mid = (ray.origin + end) / 2, half = (end - ray.origin) / 2;
            foreach (Collider c in Colliders())
            {
                Vector3 d = c.worldCenter - mid, e = c.extents;
                if (Math.Abs(d.x) > e.x + Math.Abs(half.x) || Math.Abs(d.y) > e.y + Math.Abs(half.y) || Math.Abs(d.z) > e.z + Math.Abs(half.z)) continue;
                if ((layerMask & (1 << c.gameObject.layer)) == 0 || c.Contains(ray.origin)) continue;
                float t = c.Cast(ray.origin, ray.direction);
                if (t >= 0 && t <= maxDistance && t < best)
                {
                    best = t;
                    hitInfo = new RaycastHit { point = ray.origin + ray.direction * t, collider = c };
                }
            }
            return hitInfo.collider != null;
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
        {
            return Raycast(new Ray(start, end - start), out hitInfo, Vector3.Distance(start, end), layerMask);
        }

        public static bool Linecast(Vector3 start, Vector3 end)
        {
            return Linecast(start, end, out RaycastHit _, DefaultRaycastLayers);
        }
    }
}
