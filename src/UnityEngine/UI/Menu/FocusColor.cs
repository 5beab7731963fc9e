/*
 * Tints one MaskableGraphic, or that graphic and every graphic under it, between four colors tied
 * to the focus statuses. Instantiate builds the target list and Initialize applies the normal
 * color. SetStatus records start and goal colors, and Tween writes a color between them to every
 * listed graphic. QuickSetStatus jumps straight to a status's color, and Recover restores the
 * normal RGB. After Initialize only RGB is written, so the alpha of the configured colors matters
 * only when Initialize assigns m_Normal to m_Target.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UnityEngine.UI.Menu
{
    /// <summary>
    /// Implements the effect to change color when it is in focus status.
    /// </summary>
    [AddComponentMenu("UI/iMenu/Focus/Color")]
    public class FocusColor : IFocusTweenEach
    {
        [SerializeField]
        [HideInInspector]
        private MaskableGraphic m_Target;
        [SerializeField]
        [HideInInspector]
        private bool m_IncludeChildren = false;
        /// <summary>
        /// Built by Instantiate from m_Target and not serialized. Tween, Recover and QuickSetStatus
        /// skip their writes while it is null.
        /// </summary>
        private MaskableGraphic[] m_AllTargets;
        [SerializeField]
        [HideInInspector]
        private Color m_Normal = Color.white;
        [SerializeField]
        [HideInInspector]
        private Color m_Focus = new Color(0.85f, 0.36f, 0.36f, 1f);
        [SerializeField]
        [HideInInspector]
        private Color m_Disable = Color.gray;
        [SerializeField]
        [HideInInspector]
        private Color m_DisableFocus = Color.gray;

        /// <summary>
        /// Endpoints of the current tween. The start color is read from m_Target alone, even when
        /// children are included.
        /// </summary>
        private Color m_TargetColor;
        private Color m_InitColor;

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

        public Color normal
        {
            get { return m_Normal; }
            set { m_Normal = value; }
        }

        public Color focus
        {
            get { return m_Focus; }
            set { m_Focus = value; }
        }

        public Color disable
        {
            get { return m_Disable; }
            set { m_Disable = value; }
        }

        public Color disableFocus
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
                // Assigns the whole normal color, alpha included, to m_Target only, so the first
                // tween starts from it.
                m_Target.color = m_Normal;
                m_InitColor = m_Target.color;
            }
        }

        protected override void Tween(float lerp)
        {
            Color colorLerp = Mathematic.Lerp(m_InitColor, m_TargetColor, lerp);
            if (m_AllTargets != null)
            {
                for (int i = 0; i < m_AllTargets.Length; i++)
                {
                    // RGB comes from the blended color and alpha from the graphic itself, so alpha
                    // set elsewhere on the same graphic is kept.
                    m_AllTargets[i].color = new Color(colorLerp.r, colorLerp.g, colorLerp.b, m_AllTargets[i].color.a);
                }
            }
        }

        public override void Recover()
        {
            if (m_AllTargets == null) return;

            for (int i = 0; i < m_AllTargets.Length; i++)
            {
                m_AllTargets[i].color = new Color(m_Normal.r, m_Normal.g, m_Normal.b, m_AllTargets[i].color.a);
            }
        }

        protected override void SetStatus(IFocus.EStatus status, bool isBegin)
        {
            if (m_Target == null) return;

            // Taken before base.SetStatus runs, so it reflects the status held on entry.
            bool isNewStatus = (m_Status != status);
            base.SetStatus(status, isBegin);

            switch (status)
            {
                case IFocus.EStatus.Normal:
                    m_InitColor = m_Target.color;
                    m_TargetColor = m_Normal;
                    break;
                case IFocus.EStatus.Focus:

                    // The start color is carried over from the earlier tween only when refocus is
                    // on, defocus-after-focusing is off and the status is unchanged. Otherwise it
                    // is read from the graphic as shown now.
                    if (m_Refocus == false || m_DefocusAfterFocusing == true || isNewStatus == true)
                    {
                        m_InitColor = m_Target.color;
                    }

                    m_TargetColor = m_Focus;
                    break;
                case IFocus.EStatus.Disable:
                    m_InitColor = m_Target.color;
                    m_TargetColor = m_Disable;
                    break;
                case IFocus.EStatus.DisableFocus:

                    if (m_Refocus == false || m_DefocusAfterFocusing == true || isNewStatus == true)
                    {
                        m_InitColor = m_Target.color;
                    }

                    m_TargetColor = m_DisableFocus;
                    break;
            }
        }

        protected override void QuickSetStatus(IFocus.EStatus status)
        {
            // With m_DefocusAfterFocusing set, instant jumps into a focused status are skipped and
            // the colors stay as they are.
            if (status == IFocus.EStatus.Focus || status == IFocus.EStatus.DisableFocus)
            {
                if (m_DefocusAfterFocusing == true) return;
            }

            if (m_AllTargets == null) return;

            base.QuickSetStatus(status);

            Color cur = m_Normal;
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

            m_TargetColor = cur;

            // Applies the status's RGB at once to every listed graphic; each graphic keeps its own
            // alpha.
            for (int i = 0; i < m_AllTargets.Length; i++)
            {
                m_AllTargets[i].color = new Color(m_TargetColor.r, m_TargetColor.g, m_TargetColor.b, m_AllTargets[i].color.a);
            }
        }

        protected override void ResetValue()
        {
            if (m_Target == null)
            {
                m_Target = GetComponent<MaskableGraphic>();
            }

            if (m_Target == null) return;

            // Only the normal color is taken from the graphic. The focus, disable and disableFocus
            // colors keep their values.
            m_Normal = m_Target.color;
        }
    }
}
