/*
 * Scales a Transform between a normal scale and a focus scale as the tween advances. Initialize
 * and Recover return it to the normal scale.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UnityEngine.UI.Menu
{
    /// <summary>
    /// Tween to change the scale of the element when it is in focus.
    /// </summary>
    [AddComponentMenu("UI/iMenu/Focus/Scale")]
    public class FocusScale : IFocusTweenTransform
    {
        [SerializeField]
        [HideInInspector]
        private Transform m_Target;
        [SerializeField]
        private Vector3 m_Normal = Vector3.one;
        [SerializeField]
        private Vector3 m_Focus = Vector3.one;

        public Transform target
        {
            get { return m_Target; }
            set { m_Target = value; }
        }

        public Vector3 normal
        {
            get { return m_Normal; }
            set { m_Normal = value; }
        }

        public Vector3 focus
        {
            get { return m_Focus; }
            set { m_Focus = value; }
        }

        public override void Initialize()
        {
            base.Initialize();

            if (m_Target == null) return;

            // Applied at Initialize so the first tween begins from the normal scale.
            m_Target.localScale = m_Normal;
        }

        public override void Recover()
        {
            if (m_Target != null)
            {
                m_Target.localScale = m_Normal;
            }
        }

        protected override void Tween(float lerp)
        {
            if (m_Target == null) return;

            // Each axis blends on its own, so normal (1, 1, 1) and focus (1.2, 1, 1) stretch the
            // Transform only along x.
            m_Target.localScale = Mathematic.Lerp(m_Normal, m_Focus, lerp);
        }

        protected override void ResetValue()
        {
            if (m_Target == null)
            {
                // Falls back to this GameObject's own Transform.
                m_Target = GetComponent<Transform>();
            }

            if (m_Target == null) return;

            // Both ends start at the current scale, so nothing visibly changes until focus is
            // edited.
            m_Normal = m_Target.localScale;
            m_Focus = m_Normal;
        }
    }
}
