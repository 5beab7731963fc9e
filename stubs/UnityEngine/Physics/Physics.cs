// Stand-in for the Unity engine: Physics queries (Raycast, OverlapSphere) over the active colliders of the
// scene, with layer masks; Ray, RaycastHit and Camera.ViewportPointToRay.
using System.Collections.Generic;

namespace UnityEngine
{
    public partial struct Ray
    {
        Vector3 m_direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; m_direction = direction.normalized; }
        public Vector3 origin { get; set; }
        public Vector3 direction { get => m_direction; set => m_direction = value.normalized; }
        public Vector3 GetPoint(float distance) => origin + m_direction * distance;
    }

    public partial struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
        /// <summary>
        /// Always the collider's own transform in this stub; in Unity it is the transform of the
        /// collider's attached Rigidbody when there is one, and the collider's only otherwise.
        /// </summary>
        public Transform transform => collider != null ? collider.transform : null;
    }

    public static partial class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2), AllLayers = ~0;

        internal static IEnumerable<Collider> Active(int layerMask)
        {
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
                if ((layerMask & (1 << c.gameObject.layer)) != 0) yield return c;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
            Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);

        /// <summary>The nearest collider the ray meets within maxDistance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            foreach (var c in Active(layerMask))
                if (c.Hit(ray, out float d, out Vector3 n) && d <= maxDistance && (hitInfo.collider == null || d < hitInfo.distance))
                    hitInfo = new RaycastHit { collider = c, distance = d, normal = n, point = ray.GetPoint(d) };
            return hitInfo.collider != null;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
        {
            var list = new List<Collider>();
            foreach (var c in Active(layerMask)) if (c.Overlaps(position, radius)) list.Add(c);
            return list.ToArray();
        }
    }

    public partial class Camera
    {
        /// <summary>The ray from the near plane through a viewport point ((0,0) bottom left, (1,1) top right).</summary>
        public Ray ViewportPointToRay(Vector3 pos)
        {
            float h = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            var local = new Vector3((pos.x * 2 - 1) * h * aspect, (pos.y * 2 - 1) * h, 1);
            if (orthographic) return new Ray(transform.TransformPoint(new Vector3(local.x, local.y, nearClipPlane)), transform.forward);
            return new Ray(transform.TransformPoint(local * nearClipPlane), transform.TransformDirection(local));
        }
    }
}
