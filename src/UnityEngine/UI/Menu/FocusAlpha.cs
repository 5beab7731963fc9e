/*
 * Fades one MaskableGraphic, or that graphic and every graphic under it, between four alpha levels
 * tied to the focus statuses. Instantiate builds the target list and Initialize sets the normal
 * alpha. SetStatus records a start alpha and a goal alpha, and Tween writes an alpha between them
 * to every listed graphic. QuickSetStatus jumps straight to a status's alpha, and Recover puts
 * every listed graphic back to the normal level. Only alpha changes; each graphic keeps its own
 * RGB.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UnityEngine.UI.Menu
{
    /// <summary>
    /// The tween implemention of fading effect in focus.
    /// </summary>
    [AddComponentMenu("UI/iMenu/Focus/Alpha")]
    public class FocusAlpha : IFocusTweenEach
    {
        [SerializeField]
        [HideInInspector]
        private MaskableGraphic m_Target;
        [SerializeField]
        [HideInInspector]
        private bool m_IncludeChildren = false;
        /// <summary>
        /// Built by Instantiate from m_Target and not serialized; QuickSetStatus does nothing while
        /// it is null.
        /// </summary>
        private MaskableGraphic[] m_AllTargets;
        [SerializeField]
        [Range(0, 1)]
        [HideInInspector]
        private float m_Normal = 0.75f;
        [SerializeField]
        [Range(0, 1)]
        [HideInInspector]
        private float m_Focus = 1.0f;
        [SerializeField]
        [Range(0, 1)]
        [HideInInspector]
        private float m_Disable = 0.125f;
        [SerializeField]
        [Range(0, 1)]
        [HideInInspector]
        private float m_DisableFocus = 0.25f;

        /// <summary>
        /// Endpoints of the current tween, set by SetStatus and QuickSetStatus. The start is read
        /// from m_Target alone, even when children are included.
        /// </summary>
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

        public float normal
        {
            get { return m_Normal; }
            set { m_Normal = value; }
        }

        public float focus
        {
            get { return m_Focus; }
            set { m_Focus = value; }
        }

        public float disable
        {
            get { return m_Disable; }
            set { m_Disable = value; }
        }

        public float disableFocus
        {
            get { return m_DisableFocus; }
            set { m_DisableFocus = value; }
        }

        public override void Instantiate()
        {
            base.Instantiate();

            if (m_Target == null) return;

            if (m_IncludeChildren)
            {
                // Passing true also collects graphics on inactive children, and the list includes
                // m_Target itself.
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
                // Writes m_Normal into the alpha only, so the first tween starts from the normal
                // level. Only m_Target is set here, not its children.
                m_Target.color = new Color(m_Target.color.r, m_Target.color.g, m_Target.color.b, m_Normal);
                m_InitAlpha = m_Target.color.a;
            }
        }

        protected override void Tween(float lerp)
        {
            // One alpha between m_InitAlpha and m_TargetAlpha is computed for this lerp and
            // written to every listed graphic.
            float alphaLerp = Mathematic.Lerp(m_InitAlpha, m_TargetAlpha, lerp);

            for (int i = 0; i < m_AllTargets.Length; i++)
            {
                m_AllTargets[i].color = new Color(m_AllTargets[i].color.r, m_AllTargets[i].color.g, m_AllTargets[i].color.b, alphaLerp);
            }
        }

        public override void Recover()
        {
            for (int i = 0; i < m_AllTargets.Length; i++)
            {
                m_AllTargets[i].color = new Color(m_AllTargets[i].color.r, m_AllTargets[i].color.g, m_AllTargets[i].color.b, m_Normal);
            }
        }

        protected override void SetStatus(IFocus.EStatus status, bool isBegin)
        {
            if (m_Target == null) return;

            // Compared before base.SetStatus runs, so it reflects the status held on entry.
            bool isNewStatus = (m_Status != status);
            base.SetStatus(status, isBegin);

            switch (status)
            {
                case IFocus.EStatus.Normal:
                    m_InitAlpha = m_Target.color.a;
                    m_TargetAlpha = m_Normal;
                    break;
                case IFocus.EStatus.Focus:

                    // The start alpha is kept from the earlier tween only when refocus is on,
                    // defocus-after-focusing is off and the status is unchanged. Otherwise the
                    // tween restarts from the alpha now on screen.
                    if (m_Refocus == false || m_DefocusAfterFocusing == true || isNewStatus == true)
                    {
                        m_InitAlpha = m_Target.color.a;
                    }

                    m_TargetAlpha = m_Focus;
                    break;
                case IFocus.EStatus.Disable:
                    m_InitAlpha = m_Target.color.a;
                    m_TargetAlpha = m_Disable;
                    break;
                case IFocus.EStatus.DisableFocus:

                    if (m_Refocus == false || m_DefocusAfterFocusing == true || isNewStatus == true)
                    {
                        m_InitAlpha = m_Target.color.a;
                    }

                    m_TargetAlpha = m_DisableFocus;
                    break;
            }
        }

        protected override void QuickSetStatus(IFocus.EStatus status)
        {
            // When m_DefocusAfterFocusing is set, an instant jump into a focused status is skipped
            // and the graphics keep their alpha.
            if (status == IFocus.EStatus.Focus || status == IFocus.EStatus.DisableFocus)
            {
                if (m_DefocusAfterFocusing == true) return;
            }

            if (m_AllTargets == null) return;

            base.QuickSetStatus(status);

            float cur = m_Normal;
            switch (status)
            {
                case IFocus.EStatus.Normal:
                    cur = m_Normal;
                    break;
                case IFocus.EStatus.Focus:
                    cur = m_Focus;
                    break;
                case IFocus.EStatus.Disable:
                    cur = m_Disable;
                    break;
                case IFocus.EStatus.DisableFocus:
                    cur = m_DisableFocus;
                    break;
            }

            m_TargetAlpha = cur;

            // No tween here: every listed graphic takes the status's alpha at once and keeps its
            // RGB.
            for (int i = 0; i < m_AllTargets.Length; i++)
            {
                m_AllTargets[i].color = new Color(m_AllTargets[i].color.r, m_AllTargets[i].color.g, m_AllTargets[i].color.b, m_TargetAlpha);
            }
        }

        protected override void ResetValue()
        {
            if (m_Target == null)
            {
                m_Target = GetComponent<MaskableGraphic>();
            }

            if (m_Target == null) return;

            // Derives defaults from the current alpha: at 0.8, normal becomes 0.4 and focus 0.8.
            // Disable and disableFocus keep their values.
            m_Normal = m_Target.color.a * 0.5f;
            m_Focus = m_Target.color.a;
            m_Focus = Mathematic.Clamp01(m_Focus);
        }
    }
}
