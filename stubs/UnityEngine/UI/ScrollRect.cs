// Stand-in for the Unity engine (UnityEngine.UI): a scroll view whose content follows a pointer drag. No
// inertia or elastic spring-back.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public partial class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler
    {
        public enum MovementType { Unrestricted, Elastic, Clamped }

        private Vector2 m_PointerStart;
        private Vector2 m_ContentStart;

        public RectTransform content;
        public Scrollbar horizontalScrollbar;
        public Scrollbar verticalScrollbar;
        public MovementType movementType = MovementType.Elastic;

        protected virtual void LateUpdate() { }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            m_PointerStart = eventData.position;
            if (content != null) m_ContentStart = content.anchoredPosition;
        }

        // The content moves by as much as the pointer has moved since the drag began.
        public virtual void OnDrag(PointerEventData eventData)
        {
            if (content != null) SetContentAnchoredPosition(m_ContentStart + eventData.position - m_PointerStart);
        }

        public virtual void OnEndDrag(PointerEventData eventData) { }

        protected virtual void SetContentAnchoredPosition(Vector2 position)
        {
            content.anchoredPosition = position;
        }
    }
}
