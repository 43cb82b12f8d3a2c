// Stand-in for the Unity engine (UnityEngine): minimal physics. Non-kinematic bodies move by their velocity each fixed step
// (no gravity, no collision response); trigger/collision messages when collider bounds start/stop overlapping;
// raycasts against collider bounds. Not the real engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity, centerOfMass, inertiaTensor = Vector3.one;
        public float mass = 1f, drag, angularDrag = 0.05f, maxAngularVelocity = 7f, sleepThreshold = 0.005f;
        /// <summary>
        /// None of useGravity, detectCollisions, interpolation, collisionDetectionMode,
        /// sleepThreshold, centerOfMass or inertiaTensor is read anywhere in this file. In Unity
        /// they change how the body moves: gravity is added when useGravity is on, collisions stop
        /// when detectCollisions is off, and the other settings govern interpolation, continuous
        /// detection and sleeping.
        /// </summary>
        public bool isKinematic, useGravity = true, detectCollisions = true, freezeRotation;
        public RigidbodyConstraints constraints;
        public RigidbodyInterpolation interpolation;
        public CollisionDetectionMode collisionDetectionMode;
        bool sleeping;

        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
        /// <summary>
        /// Sets the transform at once. Unity instead moves the body to this position during the
        /// next physics step.
        /// </summary>
        public void MovePosition(Vector3 p) { transform.position = p; }
        public void MoveRotation(Quaternion q) { transform.rotation = q; }
        public void AddForce(Vector3 f) { AddForce(f, ForceMode.Force); }
        public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z), ForceMode.Force); }
        public void AddForce(Vector3 f, ForceMode mode) { velocity += Change(f, mode, mass); sleeping = false; }
        public void AddRelativeForce(Vector3 f, ForceMode mode = ForceMode.Force) { AddForce(transform.TransformDirection(f), mode); }
        public void AddTorque(Vector3 t) { AddTorque(t, ForceMode.Force); }
        /// <summary>
        /// With ForceMode.Force or Impulse, the torque is divided by mass here. Unity divides it by
        /// the inertia tensor instead.
        /// </summary>
        public void AddTorque(Vector3 t, ForceMode mode) { angularVelocity += Change(t, mode, mass); sleeping = false; }
        static Vector3 Change(Vector3 f, ForceMode mode, float mass)
        {
            switch (mode)
            {
                case ForceMode.Impulse: return f / mass;
                case ForceMode.VelocityChange: return f;
                case ForceMode.Acceleration: return f * Time.fixedDeltaTime;
                default: return f / mass * Time.fixedDeltaTime;
            }
        }
        public void Sleep() { sleeping = true; velocity = angularVelocity = Vector3.zero; }
        public void WakeUp() { sleeping = false; }
        public bool IsSleeping() { return sleeping || (velocity.sqrMagnitude < 1e-8f && angularVelocity.sqrMagnitude < 1e-8f); }

        internal void Step(float dt)
        {
            if (isKinematic || sleeping) return;
            RigidbodyConstraints c = constraints;
            if ((c & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0;
            if ((c & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0;
            if ((c & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0;
            if (freezeRotation) c |= RigidbodyConstraints.FreezeRotation;
            if ((c & RigidbodyConstraints.FreezeRotationX) != 0) angularVelocity.x = 0;
            if ((c & RigidbodyConstraints.FreezeRotationY) != 0) angularVelocity.y = 0;
            if ((c & RigidbodyConstraints.FreezeRotationZ) != 0) angularVelocity.z = 0;
            velocity *= Mathf.Clamp01(1f - drag * dt);
            angularVelocity *= Mathf.Clamp01(1f - angularDrag * dt);
            if (angularVelocity.magnitude > maxAngularVelocity) angularVelocity = angularVelocity.normalized * maxAngularVelocity;
            if (velocity != Vector3.zero) transform.position += velocity * dt;
            float w = angularVelocity.magnitude;
            if (w > 1e-6f) transform.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
        internal bool isEnabled = true;
        public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
        public Rigidbody attachedRigidbody
        {
            get { for (Transform t = transform; t != null; t = t.parent) { Rigidbody r = t.GetComponent<Rigidbody>(); if (r != null) return r; } return null; }
        }
        // Axis-aligned box from the transform position, center and size times lossyScale (rotation ignored).
        public virtual Bounds bounds { get { return new Bounds(transform.position, Abs(transform.lossyScale)); } }
        internal static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
        public Vector3 ClosestPointOnBounds(Vector3 p) { Bounds b = bounds; return Vector3.Max(b.min, Vector3.Min(b.max, p)); }
        public bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) { return Physics.Hit(this, ray, 0, maxDistance, out hit); }
    }
    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        public override Bounds bounds { get { Vector3 s = transform.lossyScale; return new Bounds(transform.position + Vector3.Scale(s, center), Abs(Vector3.Scale(size, s))); } }
    }
    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public override Bounds bounds
        {
            get { Vector3 s = Abs(transform.lossyScale); float d = 2 * radius * Math.Max(s.x, Math.Max(s.y, s.z)); return new Bounds(transform.position + Vector3.Scale(transform.lossyScale, center), new Vector3(d, d, d)); }
        }
    }
    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f, height = 2f;
        public int direction = 1;
        public override Bounds bounds
        {
            get
            {
                Vector3 sz = new Vector3(2 * radius, 2 * radius, 2 * radius);
                sz[direction] = Math.Max(height, 2 * radius);
                return new Bounds(transform.position + Vector3.Scale(transform.lossyScale, center), Abs(Vector3.Scale(sz, transform.lossyScale)));
            }
        }
    }
    /// <summary>
    /// No mesh is read, so this collider keeps the base bounds: a box the size of lossyScale at the
    /// transform position. Unity's MeshCollider bounds follow its mesh.
    /// </summary>
    public class MeshCollider : Collider { public bool convex; }

    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public Collider thisCollider { get; internal set; }
        public Collider otherCollider { get; internal set; }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
        public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public Vector3 relativeVelocity { get; internal set; }
        public ContactPoint[] contacts { get; internal set; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 4;
        public const int DefaultRaycastLayers = -5;
        public const int AllLayers = -1;
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static readonly HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();
        internal static void Reset() { touching.Clear(); gravity = new Vector3(0, -9.81f, 0); }

        static List<Collider> Colliders()
        {
            List<Collider> l = new List<Collider>();
            foreach (GameObject g in Engine.objects)
                if (!g.destroyed && g.activeInHierarchy)
                    foreach (Component c in g.components) if (c is Collider && ((Collider)c).isEnabled && !c.destroyed) l.Add((Collider)c);
            return l;
        }

        internal static void Step(float dt)
        {
            foreach (GameObject g in Engine.objects.ToArray())
                if (!g.destroyed && g.activeInHierarchy)
                {
                    Rigidbody rb = g.GetComponent<Rigidbody>();
                    if (rb != null) rb.Step(dt);
                }
            List<Collider> cs = Colliders();
            HashSet<Collider> valid = new HashSet<Collider>(cs);
            foreach (var pair in new List<KeyValuePair<Collider, Collider>>(touching))
            {
                Collider a = pair.Key, b = pair.Value;
                if (valid.Contains(a) && valid.Contains(b) && a.bounds.Intersects(b.bounds)) continue;
                touching.Remove(pair);
                if (!valid.Contains(a) || !valid.Contains(b)) continue;
                if (a.isTrigger || b.isTrigger) { Send(a, "OnTriggerExit", b); Send(b, "OnTriggerExit", a); }
                else { Send(a, "OnCollisionExit", MakeCollision(a, b)); Send(b, "OnCollisionExit", MakeCollision(b, a)); }
            }
            // Only enter and exit messages are ever sent. Unity also sends OnTriggerStay and
            // OnCollisionStay on every step while a pair keeps touching.
            for (int i = 0; i < cs.Count; i++)
                for (int j = i + 1; j < cs.Count; j++)
                {
                    Collider a = cs[i], b = cs[j];
                    if (a.destroyed || b.destroyed) continue;
                    var key = a.GetInstanceID() < b.GetInstanceID() ? new KeyValuePair<Collider, Collider>(a, b) : new KeyValuePair<Collider, Collider>(b, a);
                    if (touching.Contains(key)) continue;
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if (ra == rb && ra != null) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (trigger ? (ra == null && rb == null) : !((ra != null && !ra.isKinematic) || (rb != null && !rb.isKinematic))) continue;
                    if (!a.bounds.Intersects(b.bounds)) continue;
                    touching.Add(key);
                    if (trigger) { Send(a, "OnTriggerEnter", b); Send(b, "OnTriggerEnter", a); }
                    else { Send(a, "OnCollisionEnter", MakeCollision(a, b)); Send(b, "OnCollisionEnter", MakeCollision(b, a)); }
                }
        }
        static Collision MakeCollision(Collider self, Collider other)
        {
            Rigidbody rs = self.attachedRigidbody, ro = other.attachedRigidbody;
            Vector3 vs = rs == null ? Vector3.zero : rs.velocity, vo = ro == null ? Vector3.zero : ro.velocity;
            Bounds a = self.bounds, b = other.bounds;
            Vector3 point = (Vector3.Max(a.min, b.min) + Vector3.Min(a.max, b.max)) * 0.5f;
            return new Collision
            {
                collider = other,
                relativeVelocity = vo - vs,
                contacts = new[] { new ContactPoint { point = point, normal = (a.center - b.center).normalized, thisCollider = self, otherCollider = other } }
            };
        }
        static void Send(Collider to, string message, object arg)
        {
            if (to.destroyed) return;
            Engine.Message(to.gameObject, message, arg);
            Rigidbody rb = to.attachedRigidbody;
            if (rb != null && rb.gameObject != to.gameObject) Engine.Message(rb.gameObject, message, arg);
        }

        /// <summary>
        /// The ray is tested against the collider's axis-aligned bounds, not its shape, so a sphere
        /// or capsule can be hit at its box corners; Unity tests the real shape. For a sphere cast,
        /// the box is grown by radius on every side rather than sweeping a sphere along the ray.
        /// </summary>
        internal static bool Hit(Collider c, Ray ray, float radius, float maxDistance, out RaycastHit hit)
        {
            hit = new RaycastHit();
            Bounds b = c.bounds;
            if (radius > 0) b.Expand(radius * 2);
            float d;
            if (!b.IntersectRay(ray, out d) || d > maxDistance) return false;
            Vector3 p = ray.GetPoint(d), n = -ray.direction;
            Vector3 rel = p - b.center, e = b.extents;
            float best = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                float gap = Math.Abs(Math.Abs(rel[i]) - e[i]);
                if (gap < best) { best = gap; n = Vector3.zero; n[i] = Math.Sign(rel[i]) == 0 ? 1 : Math.Sign(rel[i]); }
            }
            hit = new RaycastHit { collider = c, point = radius > 0 ? p - n * radius : p, normal = n, distance = d };
            return true;
        }
        static List<RaycastHit> Cast(Ray ray, float radius, float maxDistance, int layerMask)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                RaycastHit h;
                if (Hit(c, ray, radius, maxDistance, out h)) hits.Add(h);
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits;
        }
        static bool First(List<RaycastHit> hits, out RaycastHit hit) { hit = hits.Count > 0 ? hits[0] : new RaycastHit(); return hits.Count > 0; }

        public static bool Raycast(Ray ray) { RaycastHit h; return Raycast(ray, out h); }
        public static bool Raycast(Ray ray, float maxDistance) { RaycastHit h; return Raycast(ray, out h, maxDistance); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { return First(Cast(ray, 0, maxDistance, layerMask), out hitInfo); }
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { RaycastHit h; return Raycast(new Ray(origin, direction), out h, maxDistance, layerMask); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask); }
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { return Cast(ray, 0, maxDistance, layerMask).ToArray(); }
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { return RaycastAll(new Ray(origin, direction), maxDistance, layerMask); }
        public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { return First(Cast(ray, radius, maxDistance, layerMask), out hitInfo); }
        public static bool SphereCast(Ray ray, float radius, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { RaycastHit h; return SphereCast(ray, radius, out h, maxDistance, layerMask); }
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { return SphereCast(new Ray(origin, direction), radius, out hitInfo, maxDistance, layerMask); }
        public static RaycastHit[] SphereCastAll(Ray ray, float radius, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { return Cast(ray, radius, maxDistance, layerMask).ToArray(); }
    }
}
