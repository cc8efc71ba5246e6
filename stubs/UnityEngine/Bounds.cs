// Stand-in for UnityEngine's Bounds: an axis-aligned box (center and half-size) with containment, overlap and ray tests.
using System;

namespace UnityEngine
{
    public struct Bounds : IEquatable<Bounds>
    {
        Vector3 m_center, m_extents;

        public Bounds(Vector3 center, Vector3 size) { m_center = center; m_extents = size * 0.5f; }

        public Vector3 center { get { return m_center; } set { m_center = value; } }
        public Vector3 extents { get { return m_extents; } set { m_extents = value; } }
        public Vector3 size { get { return m_extents * 2f; } set { m_extents = value * 0.5f; } }
        public Vector3 min { get { return m_center - m_extents; } set { SetMinMax(value, max); } }
        public Vector3 max { get { return m_center + m_extents; } set { SetMinMax(min, value); } }

        public void SetMinMax(Vector3 min, Vector3 max)
        {
            m_extents = (max - min) * 0.5f;
            m_center = min + m_extents;
        }

        // Faces count as inside.
        public bool Contains(Vector3 point)
        {
            Vector3 lo = min, hi = max;
            return point.x >= lo.x && point.x <= hi.x && point.y >= lo.y && point.y <= hi.y && point.z >= lo.z && point.z <= hi.z;
        }

        // Touching boxes count as intersecting.
        public bool Intersects(Bounds other)
        {
            Vector3 lo = min, hi = max, olo = other.min, ohi = other.max;
            return lo.x <= ohi.x && hi.x >= olo.x && lo.y <= ohi.y && hi.y >= olo.y && lo.z <= ohi.z && hi.z >= olo.z;
        }

        // The point of the box nearest to `point` (the point itself if inside).
        public Vector3 ClosestPoint(Vector3 point)
        {
            Vector3 lo = min, hi = max;
            return new Vector3(Mathf.Clamp(point.x, lo.x, hi.x), Mathf.Clamp(point.y, lo.y, hi.y), Mathf.Clamp(point.z, lo.z, hi.z));
        }

        public bool IntersectRay(Ray ray) { float d; return IntersectRay(ray, out d); }

        // Slab test against the whole (forward) ray. On a hit, distance is how far along the ray it enters the box;
        // if the origin is already inside, distance is negative (minus the distance back to where the line entered).
        public bool IntersectRay(Ray ray, out float distance)
        {
            Vector3 o = ray.origin, d = ray.direction, lo = min, hi = max;
            double tNear = double.NegativeInfinity, tFar = double.PositiveInfinity;
            distance = 0f;
            if (!Slab(o.x, d.x, lo.x, hi.x, ref tNear, ref tFar)) return false;
            if (!Slab(o.y, d.y, lo.y, hi.y, ref tNear, ref tFar)) return false;
            if (!Slab(o.z, d.z, lo.z, hi.z, ref tNear, ref tFar)) return false;
            if (tFar < 0) return false;
            distance = (float)tNear;
            return true;
        }

        static bool Slab(float o, float d, float lo, float hi, ref double tNear, ref double tFar)
        {
            if (d == 0f) return o >= lo && o <= hi;
            double t1 = (lo - o) / (double)d, t2 = (hi - o) / (double)d;
            if (t1 > t2) { double s = t1; t1 = t2; t2 = s; }
            if (t1 > tNear) tNear = t1;
            if (t2 < tFar) tFar = t2;
            return tNear <= tFar;
        }

        public static bool operator ==(Bounds a, Bounds b) { return a.m_center == b.m_center && a.m_extents == b.m_extents; }
        public static bool operator !=(Bounds a, Bounds b) { return !(a == b); }
        public bool Equals(Bounds o) { return m_center.Equals(o.m_center) && m_extents.Equals(o.m_extents); }
        public override bool Equals(object o) { return o is Bounds b && Equals(b); }
        public override int GetHashCode() { return HashCode.Combine(m_center, m_extents); }

        public override string ToString() { return "Center: " + m_center + ", Extents: " + m_extents; }
    }
}
