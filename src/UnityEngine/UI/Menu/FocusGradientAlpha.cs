/*
 * Fades one MaskableGraphic, or that graphic and every graphic under it, by how far the element is
 * from the focused one. HandleFocusDistance turns a distance into a goal alpha and captures the
 * current alpha as the start. Tween writes an alpha between the two to every listed graphic, and
 * QuickSetStatus writes the goal alpha at once. Initialize and Recover put the graphics at the
 * focus alpha. Only alpha changes; each graphic keeps its own RGB.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UnityEngine.UI.Menu
{
    /// <summary>
    /// Tween to change alpha gradiently between different focus buddy.
    /// </summary>
    [AddComponentMenu("UI/iMenu/Focus/GradientAlpha")]
    public class FocusGradientAlpha : IFocusTweenGradient
    {
        [SerializeField]
        [HideInInspector]
        private MaskableGraphic m_Target;
        [SerializeField]
        [HideInInspector]
        private bool m_IncludeChildren = false;
        /// <summary>
        /// Built by Instantiate from m_Target and not serialized. Recover, QuickSetStatus and Tween
        /// skip writing while it is null.
        /// </summary>
        private MaskableGraphic[] m_AllTargets;
        [SerializeField]
        [HideInInspector]
        [Range(0, 1)]
        private float m_Delta = 0.25f;
        /// <summary>
        /// Alpha at distance 0, and the base that m_Delta is subtracted from or multiplied into.
        /// </summary>
        [SerializeField]
        [HideInInspector]
        [Range(0, 1)]
        private float m_Focus = 1.0f;

        private float m_TargetAlpha;
        private float m_InitAlpha;

        public MaskableGraphic target
        {
            get { return m_Target; }
            set { m_Target = value; }
        }

        public bool includeChildren
        {
            get { return m_IncludeChildren; }
            set { m_IncludeChildren = value; }
        }

        public float delta
        {
            get { return m_Delta; }
            set { m_Delta = value; }
        }

        public float focus
        {
            get { return m_Focus; }
            set { m_Focus = value; }
        }

        public override void Instantiate()
        {
            base.Instantiate();

            if (m_Target == null) return;

            if (m_IncludeChildren)
            {
                m_AllTargets = m_Target.GetComponentsInChildren<MaskableGraphic>(true);
            }
            else
            {
                m_AllTargets = new MaskableGraphic[1] { m_Target };
            }
        }

        public override void Initialize()
        {
            base.Initialize();

            if (m_Target != null)
            {
                // Only m_Target gets the focus alpha here. Children listed by Instantiate keep
                // their alpha until a tween or Recover reaches them.
                m_Target.color = new Color(m_Target.color.r, m_Target.color.g, m_Target.color.b, m_Focus);
            }
        }

        public override void Recover()
        {
            if (m_AllTargets == null) return;

            for (int i = 0; i < m_AllTargets.Length; i++)
            {
                m_AllTargets[i].color = new Color(m_AllTargets[i].color.r, m_AllTargets[i].color.g, m_AllTargets[i].color.b, m_Focus);
            }
        }

        protected override void QuickSetStatus(IFocus.EStatus status)
        {
            base.QuickSetStatus(status);

            if(m_AllTargets == null) return;

            for (int i = 0; i < m_AllTargets.Length; i++)
            {
                // Writes m_TargetAlpha as left by the most recent HandleFocusDistance call,
                // keeping each graphic's RGB.
                m_AllTargets[i].color = new Color(m_AllTargets[i].color.r, m_AllTargets[i].color.g, m_AllTargets[i].color.b, m_TargetAlpha);
            }
        }

        protected override void HandleFocusDistance(int distance)
        {
            base.HandleFocusDistance(distance);

            switch (m_GradientType)
            {
                case IFocusTweenGradient.EGradientType.Decreasingly:
                    // Linear drop: with focus 1 and delta 0.25, distance 2 gives 0.5, and distance
                    // 5 gives -0.25 before the clamp below.
                    m_TargetAlpha = m_Focus - distance * m_Delta;
                    break;
                case IFocusTweenGradient.EGradientType.Descending:
                    // Scales m_Focus by Mathematic.Pow(m_Delta, distance) instead of subtracting
                    // from it.
                    m_TargetAlpha = m_Focus * Mathematic.Pow(m_Delta, distance);
                    break;
            }

            m_TargetAlpha = Mathematic.Clamp01(m_TargetAlpha);

            if (m_Target == null) return;

            // The new tween starts from the alpha shown right now.
            m_InitAlpha = m_Target.color.a;
        }

        protected override void Tween(float lerp)
        {
            // Computed before the null check, then written to every listed graphic with that
            // graphic's own RGB.
            float alphaLerp = Mathematic.Lerp(m_InitAlpha, m_TargetAlpha, lerp);

            if (m_AllTargets == null) return;

            for (int i = 0; i < m_AllTargets.Length; i++)
            {
                m_AllTargets[i].color = new Color(m_AllTargets[i].color.r, m_AllTargets[i].color.g, m_AllTargets[i].color.b, alphaLerp);
            }
        }

        protected override void ResetValue()
        {
            if (m_Target == null)
            {
                m_Target = GetComponent<MaskableGraphic>();
            }

            if (m_Target == null) return;

            m_Focus = m_Target.color.a;

            // By default the whole subtree fades, not m_Target alone.
            m_IncludeChildren = true;
        }
    }
}
