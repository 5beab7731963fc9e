// Stand-in for the Unity engine: Camera and the legacy GUIText. Nothing is drawn; the projection maths is real (perspective or
// orthographic, over the host's Screen size).
namespace UnityEngine
{
    /// <summary>Legacy on-screen text component.</summary>
    public partial class GUIText : Behaviour { public string text = ""; }

    public partial class Camera : Behaviour
    {
        public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, orthographicSize = 5f, depth;
        public bool orthographic;

        /// <summary>The first enabled camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (var g in Engine.LiveObjects())
                    if (g.CompareTag("MainCamera") && g.activeInHierarchy && g.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }
        public float aspect => (float)Screen.width / Screen.height;

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var p = transform.InverseTransformPoint(position);
            float h = orthographic ? orthographicSize : p.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            if (h == 0) h = 1e-6f;
            return new Vector3((p.x / (h * aspect) + 1) * 0.5f * Screen.width, (p.y / h + 1) * 0.5f * Screen.height, p.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float h = orthographic ? orthographicSize : position.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            var local = new Vector3((position.x / Screen.width * 2 - 1) * h * aspect, (position.y / Screen.height * 2 - 1) * h, position.z);
            return transform.TransformPoint(local);
        }
    }
}
