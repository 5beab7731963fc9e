/*
 * Slides a Transform from a stored resting position toward that position plus m_FocusOffset as the
 * tween advances. Initialize and IFocusPosition.ResetPosition capture the resting position, and
 * Recover returns the Transform to it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UnityEngine.UI.Menu
{
    /// <summary>
    /// Tween to change the position of the element when it is in focus.
    /// </summary>
    [AddComponentMenu("UI/iMenu/Focus/Position")]
    public class FocusPosition : IFocusTweenTransform, IFocusPosition
    {
        [SerializeField]
        [HideInInspector]
        private Transform m_Target;
        [SerializeField]
        private Vector3 m_FocusOffset = Vector3.zero;

        /// <summary>
        /// Resting local position, captured from m_Target rather than serialized.
        /// </summary>
        private Vector3 m_Original;

        public Transform target
        {
            get { return m_Target; }
            set { m_Target = value; }
        }

        public Vector3 focusOffset
        {
            get { return m_FocusOffset; }
            set { m_FocusOffset = value; }
        }

        public override void Initialize()
        {
            base.Initialize();

            if (m_Target == null) return;

            m_Original = m_Target.localPosition;
        }

        public override void Recover()
        {
            if (m_Target != null)
            {
                m_Target.localPosition = m_Original;
            }
        }

        protected override void Tween(float lerp)
        {
            if (m_Target == null) return;

            // The offset is scaled by lerp and added to the resting point. Moving the Transform
            // elsewhere between tweens is therefore undone, unless ResetPosition runs first.
            m_Target.localPosition = m_Original + Mathematic.Lerp(Vector3.zero, m_FocusOffset, lerp);
        }

        void IFocusPosition.ResetPosition()
        {
            m_Original = m_Target.localPosition;
        }

        protected override void ResetValue()
        {
            if (m_Target == null)
            {
                // Only the target is filled; the offset keeps its value.
                m_Target = GetComponent<Transform>();
            }
        }
    }
}
