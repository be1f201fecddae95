// Stand-in for Unity's physics: colliders as their world bounds, raycasts against them, and the
// trigger and collision messages between overlapping colliders on each fixed step. Motion is not simulated.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }
    [Flags]
    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4, FreezePosition = 3, FreezeAll = 7 }
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
    public enum ForceMode2D { Force = 0, Impulse = 1 }
    public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
        internal virtual Bounds LocalBox { get { return new Bounds(Vector3.zero, Vector3.one); } }
        public Bounds bounds { get { return Physics.WorldBounds(transform, LocalBox); } }
        /// <summary>
        /// This stub clamps the point into the world axis-aligned bounds, so for spheres, capsules
        /// and rotated boxes the result can lie off the real surface. Unity gives the closest point
        /// on the collider's actual shape.
        /// </summary>
        public Vector3 ClosestPoint(Vector3 p) { Bounds b = bounds; return Vector3.Max(b.min, Vector3.Min(b.max, p)); }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        internal override Bounds LocalBox { get { return new Bounds(center, size); } }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        internal override Bounds LocalBox { get { return new Bounds(center, Vector3.one * radius * 2f); } }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public int direction { get; set; } = 1;
        internal override Bounds LocalBox
        {
            get
            {
                Vector3 s = Vector3.one * radius * 2f;
                s[direction] = Mathf.Max(height, radius * 2f);
                return new Bounds(center, s);
            }
        }
    }

    /// <summary>
    /// This stub treats a MeshCollider as a unit box around its transform and ignores any mesh.
    /// Unity collides against the assigned mesh.
    /// </summary>
    public class MeshCollider : Collider { }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }
        internal virtual Bounds LocalBox { get { return new Bounds((Vector3)offset, new Vector3(1f, 1f, 0f)); } }
        public Bounds bounds { get { return Physics.WorldBounds(transform, LocalBox); } }
        /// <summary>
        /// This stub tests the point against the axis-aligned bounds, so a circle counts as its
        /// square and a polygon as its bounding box. Unity tests the real shape.
        /// </summary>
        public bool OverlapPoint(Vector2 point)
        {
            Bounds b = bounds;
            return point.x >= b.min.x && point.x <= b.max.x && point.y >= b.min.y && point.y <= b.max.y;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        internal override Bounds LocalBox { get { return new Bounds((Vector3)offset, new Vector3(size.x, size.y, 0f)); } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
        internal override Bounds LocalBox { get { return new Bounds((Vector3)offset, new Vector3(radius * 2f, radius * 2f, 0f)); } }
    }

    public class PolygonCollider2D : Collider2D
    {
        Vector2[] pts = { new Vector2(-0.5f, -0.5f), new Vector2(-0.5f, 0.5f), new Vector2(0.5f, 0.5f), new Vector2(0.5f, -0.5f) };
        public Vector2[] points { get { return pts; } set { pts = value ?? new Vector2[0]; } }
        internal override Bounds LocalBox
        {
            get
            {
                if (pts.Length == 0) return new Bounds((Vector3)offset, Vector3.zero);
                Bounds b = new Bounds((Vector3)(pts[0] + offset), Vector3.zero);
                foreach (Vector2 p in pts) b.Encapsulate((Vector3)(p + offset));
                return b;
            }
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public RigidbodyConstraints constraints { get; set; }
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Vector3 addedForce { get; private set; }
        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
        public void AddForce(Vector3 force, ForceMode mode)
        {
            // In this stub, Impulse and VelocityChange change velocity at once, while Force and
            // Acceleration never change it. Unity applies all four modes during the next physics
            // step.
            addedForce += force;
            if (mode == ForceMode.Impulse) velocity += force / mass;
            else if (mode == ForceMode.VelocityChange) velocity += force;
        }
        public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
        /// <summary>
        /// This stub moves the transform at once. Unity moves the body during the next physics step
        /// and respects interpolation.
        /// </summary>
        public void MovePosition(Vector3 p) { transform.position = p; }
        public void Sleep() { velocity = Vector3.zero; }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float gravityScale { get; set; } = 1f;
        public bool isKinematic { get; set; }
        public float mass { get; set; } = 1f;
        public RigidbodyType2D bodyType { get; set; }
        public RigidbodyConstraints2D constraints { get; set; }
        public Vector2 addedForce { get; private set; }
        public void AddForce(Vector2 force) { AddForce(force, ForceMode2D.Force); }
        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            addedForce += force;
            if (mode == ForceMode2D.Impulse) velocity += force / mass;
        }
    }

    public struct RaycastHit
    {
        internal Collider hitCollider;
        public Collider collider { get { return hitCollider; } }
        // As in Unity: the rigidbody's transform when the collider has one.
        public Transform transform { get { return rigidbody != null ? rigidbody.transform : hitCollider == null ? null : hitCollider.transform; } }
        public Rigidbody rigidbody { get { return hitCollider == null ? null : hitCollider.attachedRigidbody; } }
        public Vector3 point { get; set; }
        public float distance { get; set; }
    }

    public struct RaycastHit2D
    {
        internal Collider2D hitCollider;
        public Collider2D collider { get { return hitCollider; } }
        public Rigidbody2D rigidbody { get { return hitCollider == null ? null : hitCollider.attachedRigidbody; } }
        public Transform transform { get { return rigidbody != null ? rigidbody.transform : hitCollider == null ? null : hitCollider.transform; } }
        public Vector2 point { get; set; }
        public float distance { get; set; }
        public static implicit operator bool(RaycastHit2D hit) { return hit.hitCollider != null; }
    }

    public class Collision
    {
        internal Collision(Collider self, Collider other) { collider = other; }
        public Collider collider { get; private set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
        public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
        /// <summary>
        /// This stub always gives zero. Unity reports the relative linear velocity of the two
        /// colliders at the contact.
        /// </summary>
        public Vector3 relativeVelocity { get { return Vector3.zero; } }
    }

    public class Collision2D
    {
        internal Collision2D(Collider2D other) { collider = other; }
        public Collider2D collider { get; private set; }
        public Collider2D otherCollider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
        public Rigidbody2D rigidbody { get { return collider.attachedRigidbody; } }
    }

    public static class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
        public const int DefaultRaycastLayers = -5;

        internal static Bounds WorldBounds(Transform t, Bounds local)
        {
            Vector3 min = local.min, max = local.max;
            Bounds b = new Bounds(t.TransformPoint(min), Vector3.zero);
            for (int i = 1; i < 8; i++)
                b.Encapsulate(t.TransformPoint(new Vector3((i & 1) != 0 ? max.x : min.x, (i & 2) != 0 ? max.y : min.y, (i & 4) != 0 ? max.z : min.z)));
            return b;
        }

        // A collider that is disabled, deactivated or destroyed inside a trigger sends no Exit, as in Unity.
        static bool Usable(Component c) { return c != null && !c.destroyed && c.gameObject.activeInHierarchy && (c is Collider ? ((Collider)c).enabled : ((Behaviour)c).enabled); }

        internal static List<Collider> Colliders3D()
        {
            List<Collider> l = new List<Collider>();
            foreach (Object o in Engine.FindObjects(typeof(Collider))) { Collider c = (Collider)o; if (c.enabled) l.Add(c); }
            return l;
        }

        internal static List<Collider2D> Colliders2D()
        {
            List<Collider2D> l = new List<Collider2D>();
            foreach (Object o in Engine.FindObjects(typeof(Collider2D))) { Collider2D c = (Collider2D)o; if (c.enabled) l.Add(c); }
            return l;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            float best = float.PositiveInfinity;
            foreach (Collider c in Colliders3D())
            {
                // A collider that holds the ray's origin is not hit, as in Unity.
                if ((layerMask & (1 << c.gameObject.layer)) == 0 || c.bounds.Contains(ray.origin)) continue;
                float d;
                if (c.bounds.IntersectRay(ray, out d) && d <= maxDistance && d < best)
                {
                    best = d;
                    hitInfo = new RaycastHit { hitCollider = c, distance = d, point = ray.GetPoint(d) };
                }
            }
            return hitInfo.hitCollider != null;
        }
        public static bool Raycast(Ray ray, float maxDistance) { RaycastHit h; return Raycast(ray, out h, maxDistance); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            return Raycast(new Ray(origin, direction), out hitInfo, maxDistance);
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) { RaycastHit h; return Raycast(new Ray(origin, direction), out h, maxDistance); }

        // Trigger and collision messages between overlapping colliders, where one has a rigidbody or is a trigger.
        static readonly HashSet<Tuple<Component, Component>> touching = new HashSet<Tuple<Component, Component>>();

        internal static void Reset() { touching.Clear(); }

        internal static void Simulate()
        {
            HashSet<Tuple<Component, Component>> now = new HashSet<Tuple<Component, Component>>();
            List<Collider> c3 = Colliders3D();
            for (int i = 0; i < c3.Count; i++)
                for (int j = i + 1; j < c3.Count; j++)
                {
                    Collider a = c3[i], b = c3[j];
                    if (a.gameObject == b.gameObject) continue;
                    // Here two colliders with no rigidbody on either side still exchange trigger
                    // messages when one of them is a trigger. Unity sends trigger and collision
                    // messages only when at least one of the two has a rigidbody.
                    if (!(a.isTrigger || b.isTrigger || a.attachedRigidbody != null || b.attachedRigidbody != null)) continue;
                    if (a.bounds.Intersects(b.bounds)) now.Add(Tuple.Create((Component)a, (Component)b));
                }
            List<Collider2D> c2 = Colliders2D();
            for (int i = 0; i < c2.Count; i++)
                for (int j = i + 1; j < c2.Count; j++)
                {
                    Collider2D a = c2[i], b = c2[j];
                    if (a.gameObject == b.gameObject) continue;
                    if (!(a.isTrigger || b.isTrigger || a.attachedRigidbody != null || b.attachedRigidbody != null)) continue;
                    if (Overlap2D(a.bounds, b.bounds)) now.Add(Tuple.Create((Component)a, (Component)b));
                }
            // Exits first, so a collider that leaves one and enters another in a step ends inside the second.
            foreach (var pair in new List<Tuple<Component, Component>>(touching))
                if (!now.Contains(pair) && Usable(pair.Item1) && Usable(pair.Item2)) Send(pair, "Exit");
            // A new pair gets Enter and then Stay in the same step, as Unity sends them.
            foreach (var pair in now) { if (!touching.Contains(pair)) Send(pair, "Enter"); Send(pair, "Stay"); }
            touching.Clear();
            touching.UnionWith(now);
        }

        static bool Overlap2D(Bounds a, Bounds b)
        {
            return a.min.x <= b.max.x && a.max.x >= b.min.x && a.min.y <= b.max.y && a.max.y >= b.min.y;
        }

        static void Send(Tuple<Component, Component> pair, string phase)
        {
            Component a = pair.Item1, b = pair.Item2;
            if (!Usable(a) || !Usable(b)) return;
            if (a is Collider)
            {
                Collider ca = (Collider)a, cb = (Collider)b;
                if (ca.isTrigger || cb.isTrigger)
                {
                    Engine.Message(ca.gameObject, "OnTrigger" + phase, cb);
                    Engine.Message(cb.gameObject, "OnTrigger" + phase, ca);
                }
                else
                {
                    Engine.Message(ca.gameObject, "OnCollision" + phase, new Collision(ca, cb));
                    Engine.Message(cb.gameObject, "OnCollision" + phase, new Collision(cb, ca));
                }
            }
            else
            {
                Collider2D ca = (Collider2D)a, cb = (Collider2D)b;
                if (ca.isTrigger || cb.isTrigger)
                {
                    Engine.Message(ca.gameObject, "OnTrigger" + phase + "2D", cb);
                    Engine.Message(cb.gameObject, "OnTrigger" + phase + "2D", ca);
                }
                else
                {
                    Engine.Message(ca.gameObject, "OnCollision" + phase + "2D", new Collision2D(cb) { otherCollider = ca });
                    Engine.Message(cb.gameObject, "OnCollision" + phase + "2D", new Collision2D(ca) { otherCollider = cb });
                }
            }
        }
    }

    public static class Physics2D
    {
        public static Vector2 gravity { get; set; } = new Vector2(0f, -9.81f);

        // The nearest 2D collider that the ray crosses, each at its own depth.
        public static RaycastHit2D GetRayIntersection(Ray ray) { return GetRayIntersection(ray, float.PositiveInfinity); }
        public static RaycastHit2D GetRayIntersection(Ray ray, float distance)
        {
            RaycastHit2D best = new RaycastHit2D();
            float bestD = float.PositiveInfinity;
            foreach (Collider2D c in Physics.Colliders2D())
            {
                Bounds b = c.bounds;
                float d;
                if (Mathf.Abs(ray.direction.z) < 1e-6f)
                {
                    Bounds thick = new Bounds(b.center, new Vector3(b.size.x, b.size.y, 1e6f));
                    if (!thick.IntersectRay(ray, out d)) continue;
                }
                else
                {
                    d = (b.center.z - ray.origin.z) / ray.direction.z;
                    if (d < 0f) continue;
                    Vector3 p = ray.GetPoint(d);
                    if (p.x < b.min.x || p.x > b.max.x || p.y < b.min.y || p.y > b.max.y) continue;
                }
                if (d <= distance && d < bestD)
                {
                    bestD = d;
                    best = new RaycastHit2D { hitCollider = c, distance = d, point = ray.GetPoint(d) };
                }
            }
            return best;
        }

        public static Collider2D OverlapPoint(Vector2 point)
        {
            foreach (Collider2D c in Physics.Colliders2D()) if (c.OverlapPoint(point)) return c;
            return null;
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            // This stub ignores direction and only checks whether the origin lies in a collider,
            // with distance zero. Unity casts along the direction and returns the first collider
            // hit, with its distance and point.
            Collider2D c = OverlapPoint(origin);
            return new RaycastHit2D { hitCollider = c, point = origin };
        }
    }
}
