// Stand-in for the Unity engine: the camera, only as far as UI code projects world points to the screen with it.
// Nothing is rendered.
namespace UnityEngine
{
    public partial class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;

        // Pixel position of a world point on a perspective camera looking down its forward axis; z is the depth.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = transform.InverseTransformPoint(position);
            float f = Screen.height * 0.5f / Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Vector3(Screen.width * 0.5f + p.x * f / p.z, Screen.height * 0.5f + p.y * f / p.z, p.z);
        }
    }
}
