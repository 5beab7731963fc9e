// Stand-in for the Unity engine (UnityEngine.UI): graphics keep their state (colour, text, sprite, fill);
// nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract partial class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public RectTransform rectTransform { get { return transform as RectTransform; } }
        // The canvas this graphic is drawn on: the nearest one up the hierarchy.
        public Canvas canvas { get { return GetComponentInParent<Canvas>(); } }
    }

    public abstract partial class MaskableGraphic : Graphic { }

    public partial class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
    }

    public partial class Image : MaskableGraphic
    {
        private float m_FillAmount = 1f;

        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
        // The size the image asks for: its sprite's, in pixels.
        public virtual float preferredWidth { get { return sprite == null ? 0f : sprite.rect.width; } }
        public virtual float preferredHeight { get { return sprite == null ? 0f : sprite.rect.height; } }

        // Whether a pointer at screenPoint hits this image; a plain image takes every hit.
        public virtual bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera) { return true; }
    }
}
