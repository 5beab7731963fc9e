// Stand-in for the Unity engine: colliders (box and sphere shapes). They take part in Physics.Raycast and
// OverlapSphere with their real shapes (the box turned and scaled with its transform) and hold up falling
// Rigidbodies; the host calls OnTriggerEnter/OnCollisionEnter itself.
namespace UnityEngine
{
    public partial class Collider : Component
    {
        public bool isTrigger { get; set; }

        // The ray's distance to the shape's surface, or false when the ray starts inside or misses it.
        internal virtual bool Hit(Ray ray, out float distance, out Vector3 normal) { distance = 0; normal = default; return false; }
        internal virtual bool Overlaps(Vector3 point, float radius) => false;
        internal virtual Bounds WorldBounds() => new Bounds(transform.position, Vector3.zero);
    }

    public partial class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override bool Hit(Ray ray, out float distance, out Vector3 normal)
        {
            distance = 0; normal = default;
            // In the box's own space the box is axis-aligned: slab test there.
            Vector3 o = transform.InverseTransformPoint(ray.origin) - center;
            Vector3 d = transform.InverseTransformVector(ray.direction), h = size * 0.5f;
            float tin = float.NegativeInfinity, tout = float.PositiveInfinity;
            int axis = -1;
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(d[i]) < 1e-9f) { if (Mathf.Abs(o[i]) > h[i]) return false; continue; }
                float t1 = (-h[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
                if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                if (t1 > tin) { tin = t1; axis = i; }
                tout = Mathf.Min(tout, t2);
            }
            if (axis < 0 || tin > tout || tin < 0) return false;
            Vector3 n = Vector3.zero;
            n[axis] = d[axis] > 0 ? -1 : 1;
            distance = Vector3.Distance(ray.origin, transform.TransformPoint(center + o + d * tin));
            normal = transform.TransformDirection(n).normalized;
            return true;
        }

        internal override bool Overlaps(Vector3 point, float radius)
        {
            Vector3 p = transform.InverseTransformPoint(point) - center, h = size * 0.5f, q = p;
            for (int i = 0; i < 3; i++) q[i] = Mathf.Clamp(p[i], -h[i], h[i]);
            return Vector3.Distance(transform.TransformPoint(center + q), point) <= radius;
        }

        internal override Bounds WorldBounds()
        {
            var b = new Bounds(transform.TransformPoint(center), Vector3.zero);
            Vector3 h = size * 0.5f;
            for (int i = 0; i < 8; i++)
                b.Encapsulate(transform.TransformPoint(center + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z)));
            return b;
        }
    }

    public partial class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        Vector3 WorldCenter => transform.TransformPoint(center);
        float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z))); } }

        internal override bool Hit(Ray ray, out float distance, out Vector3 normal)
        {
            distance = 0; normal = default;
            Vector3 oc = ray.origin - WorldCenter;
            float r = WorldRadius, b = Vector3.Dot(oc, ray.direction), c = oc.sqrMagnitude - r * r, disc = b * b - c;
            if (c <= 0 || disc < 0) return false;
            distance = -b - Mathf.Sqrt(disc);
            if (distance < 0) return false;
            normal = (ray.GetPoint(distance) - WorldCenter).normalized;
            return true;
        }

        internal override bool Overlaps(Vector3 point, float radius) => Vector3.Distance(point, WorldCenter) <= radius + WorldRadius;

        internal override Bounds WorldBounds() => new Bounds(WorldCenter, Vector3.one * (2 * WorldRadius));
    }
}
