// Stand-in for Unity's physics: colliders with world bounds (no simulation), Rigidbody state, Physics.Raycast.
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public bool isKinematic, useGravity = true;
        public Vector3 linearVelocity, angularVelocity;
        public Vector3 velocity { get { return linearVelocity; } set { linearVelocity = value; } }
        public float mass = 1f;
        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            linearVelocity += mode == ForceMode.Impulse ? force / mass : mode == ForceMode.VelocityChange ? force : force * (Time.fixedDeltaTime / (mode == ForceMode.Force ? mass : 1f));
        }
        public void Sleep() { linearVelocity = angularVelocity = Vector3.zero; }
        /// <summary>
        /// This does nothing here, while Unity wakes a sleeping body.
        /// </summary>
        public void WakeUp() { }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
        public Vector3 ClosestPointOnBounds(Vector3 position) { return bounds.ClosestPoint(position); }
        protected virtual Vector3 LocalCenter { get { return Vector3.zero; } }
        protected virtual Vector3 LocalSize { get { return Vector3.one; } }
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector3 size = Vector3.Scale(LocalSize, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
                return new Bounds(transform.TransformPoint(LocalCenter), size);
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero, size = Vector3.one;
        protected override Vector3 LocalCenter { get { return center; } }
        protected override Vector3 LocalSize { get { return size; } }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        protected override Vector3 LocalCenter { get { return center; } }
        protected override Vector3 LocalSize { get { return Vector3.one * (radius * 2f); } }
    }

    /// <summary>
    /// With no overrides, these use the base 1x1x1 box for bounds and raycasts, while Unity's
    /// default capsule is 2 units tall.
    /// </summary>
    public class CapsuleCollider : Collider { }
    public class MeshCollider : Collider { }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
        }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = new RaycastHit();
            float best = maxDistance;
            bool any = false;
            foreach (Collider c in Host.LiveColliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float d;
                // This tests each collider's axis-aligned world box, so a sphere or a rotated box
                // is hit where its bounding box is. Unity tests the real shape.
                if (c.bounds.IntersectRay(ray, out d) && d >= 0f && d <= best)
                {
                    best = d; any = true;
                    hitInfo = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) };
                }
            }
            return any;
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit h;
            return Raycast(origin, direction, out h, maxDistance, layerMask);
        }
    }
}

namespace StandIn
{
    public static partial class Host
    {
        internal static IEnumerable<UnityEngine.Collider> LiveColliders()
        {
            foreach (UnityEngine.Collider c in colliders.ToArray())
                if (!c.destroyed && c.enabled && c.gameObject.activeInHierarchy) yield return c;
        }
    }
}
