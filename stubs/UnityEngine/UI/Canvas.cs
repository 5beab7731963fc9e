// Stand-in for the Unity engine (UI module): the canvas, its scaler and the screen-point helper. Nothing is
// drawn; the values are kept for the scripts that compute with them.
namespace UnityEngine
{
    public partial class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public static partial class RectTransformUtility
    {
        // With no camera (a screen-space overlay canvas) world and screen coordinates are the same.
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            return cam == null ? new Vector2(worldPoint.x, worldPoint.y) : (Vector2)cam.WorldToScreenPoint(worldPoint);
        }
    }
}

namespace UnityEngine.UI
{
    public partial class CanvasScaler : EventSystems.UIBehaviour
    {
        public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize, ConstantPhysicalSize }

        public ScaleMode uiScaleMode = ScaleMode.ConstantPixelSize;
        public float scaleFactor = 1f;
        public Vector2 referenceResolution = new Vector2(800, 600);
        public float matchWidthOrHeight;
    }
}
