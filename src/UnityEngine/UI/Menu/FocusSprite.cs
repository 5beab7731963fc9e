/*
 * Swaps the sprite of a UI Image by focus status, with no tween. SetStatus applies the status's
 * sprite at once, and Initialize and Recover restore the normal one. Any status whose sprite is
 * unset falls back to m_Normal.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UnityEngine.UI.Menu
{
    /// <summary>
    /// Implements the effect to change sprite when it is in focus.
    /// </summary>
    [AddComponentMenu("UI/iMenu/Focus/Sprite")]
    public class FocusSprite : IFocus
    {
        [SerializeField]
        [HideInInspector]
        private Image m_Target;
        [SerializeField]
        [HideInInspector]
        private Sprite m_Normal;
        [SerializeField]
        [HideInInspector]
        private Sprite m_Focus;
        [SerializeField]
        [HideInInspector]
        private Sprite m_Disable;
        [SerializeField]
        [HideInInspector]
        private Sprite m_DisableFocus;

        public Image target
        {
            get { return m_Target; }
            set { m_Target = value; }
        }

        public Sprite normal
        {
            get { return m_Normal; }
            set { m_Normal = value; }
        }

        public Sprite focus
        {
            get { return m_Focus; }
            set { m_Focus = value; }
        }

        public Sprite disable
        {
            get { return m_Disable; }
            set { m_Disable = value; }
        }

        public Sprite disableFocus
        {
            get { return m_DisableFocus; }
            set { m_DisableFocus = value; }
        }

        public override void Initialize()
        {
            base.Initialize();

            if (m_Target == null) return;

            // An unset normal sprite is filled from the Image, so whatever the Image showed at
            // start counts as normal.
            if (m_Normal == null)
            {
                m_Normal = m_Target.sprite;
            }

            // Written back even when just read, so the Image shows m_Normal after Initialize
            // whenever a target is set.
            m_Target.sprite = m_Normal;
        }

        public override void Recover()
        {
            if (m_Target != null)
            {
                m_Target.sprite = m_Normal;
            }
        }

        protected override void SetStatus(IFocus.EStatus status, bool isBegin)
        {
            // isBegin is not used; the sprite changes immediately on every call.
            SetSprite(status);
        }

        private void SetSprite(IFocus.EStatus status)
        {
            if (m_Target == null) return;

            // Normal, and any status with no sprite assigned, ends up with m_Normal. For example,
            // Disable with m_Disable null shows m_Normal.
            Sprite spr = m_Normal;

            switch (status)
            {
                case IFocus.EStatus.Focus:
                    if (m_Focus != null) spr = m_Focus;
                    break;
                case IFocus.EStatus.Disable:
                    if (m_Disable != null) spr = m_Disable;
                    break;
                case IFocus.EStatus.DisableFocus:
                    if (m_DisableFocus != null) spr = m_DisableFocus;
                    break;
            }

            m_Target.sprite = spr;
        }

        protected override void ResetValue()
        {
            if (m_Target == null)
            {
                // Defaults to the Image on this GameObject.
                m_Target = GetComponent<Image>();
            }

            if (m_Target == null) return;

            // Only the normal sprite is taken from the Image. The other three keep their values.
            m_Normal = m_Target.sprite;
        }
    }
}
