/*
 * Scales a Transform down by how far the element is from the focused one. HandleFocusDistance
 * turns a distance into a goal scale and captures the current scale as the start. Tween sets a
 * scale between the two, and QuickSetStatus sets the goal at once. Initialize and Recover restore
 * m_Focus.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UnityEngine.UI.Menu
{
    /// <summary>
    /// Tween to change scale gradiently between different focus buddy.
    /// </summary>
    [AddComponentMenu("UI/iMenu/Focus/GradientScale")]
    public class FocusGradientScale : IFocusTweenGradient
    {
        [SerializeField]
        [HideInInspector]
        private Transform m_Target;
        [SerializeField]
        [HideInInspector]
        [Range(0, 1)]
        private float m_Delta = 0.25f;
        /// <summary>
        /// Scale at distance 0, and the upper bound of every goal scale.
        /// </summary>
        [SerializeField]
        private Vector3 m_Focus = Vector3.one;

        private Vector3 m_TargetScale;
        private Vector3 m_InitScale;

        public Transform target
        {
            get { return m_Target; }
            set { m_Target = value; }
        }

        public float delta
        {
            get { return m_Delta; }
            set
            {
                // A value set from code goes through Mathematic.Clamp01, like the Inspector's 0 to
                // 1 slider.
                value = Mathematic.Clamp01(value);
                m_Delta = value;
            }
        }

        public Vector3 focus
        {
            get { return m_Focus; }
            set { m_Focus = value; }
        }

        public override void Initialize()
        {
            base.Initialize();

            if (m_Target != null)
            {
                m_Target.localScale = m_Focus;
            }
        }

        public override void Recover()
        {
            if (m_Target != null)
            {
                m_Target.localScale = m_Focus;
            }
        }

        protected override void QuickSetStatus(IFocus.EStatus status)
        {
            base.QuickSetStatus(status);

            if (m_Target == null) return;

            // Jumps to the goal from the most recent HandleFocusDistance call without tweening.
            m_Target.localScale = m_TargetScale;
        }

        protected override void HandleFocusDistance(int distance)
        {
            base.HandleFocusDistance(distance);

            switch (m_GradientType)
            {
                case IFocusTweenGradient.EGradientType.Decreasingly:
                    // Subtracts the same amount from each axis: focus (1, 2, 1), delta 0.25 and
                    // distance 2 give (0.5, 1.5, 0.5).
                    m_TargetScale = m_Focus - distance * new Vector3(m_Delta, m_Delta, m_Delta);
                    break;
                case IFocusTweenGradient.EGradientType.Descending:
                    m_TargetScale = m_Focus * Mathematic.Pow(m_Delta, distance);
                    break;
            }

            // m_Focus serves as the upper bound and zero as the lower bound for both gradient
            // types.
            m_TargetScale = Mathematic.Clamp(m_TargetScale, Vector3.zero, m_Focus);

            if (m_Target == null) return;

            // The tween starts from the scale shown right now.
            m_InitScale = m_Target.localScale;
        }

        protected override void Tween(float lerp)
        {
            Vector3 scaleLerp = Mathematic.Lerp(m_InitScale, m_TargetScale, lerp);

            if (m_Target == null) return;

            m_Target.localScale = scaleLerp;
        }

        protected override void ResetValue()
        {
            if (m_Target == null)
            {
                // Falls back to this GameObject's own Transform.
                m_Target = GetComponent<Transform>();
            }

            if (m_Target == null) return;

            // The current scale becomes the focus scale.
            m_Focus = m_Target.localScale;
        }
    }
}
