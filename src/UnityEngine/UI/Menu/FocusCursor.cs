/*
 * Shows a shared cursor on a chosen transform while the element is in a focused status and hides
 * the cursor in any other status.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UnityEngine.UI.Menu
{
    /// <summary>
    /// Implements a Cursor to tell which to be focused.
    /// </summary>
    [AddComponentMenu("UI/iMenu/Focus/Cursor")]
    public class FocusCursor : IFocus
    {
        [SerializeField]
        [HideInInspector]
        private ICursor m_Cursor;
        [SerializeField]
        [HideInInspector]
        private Transform m_FocusTransform;

        public ICursor cursor
        {
            get { return m_Cursor; }
            set { m_Cursor = value; }
        }

        public Transform focusTransform
        {
            get { return m_FocusTransform; }
            set { m_FocusTransform = value; }
        }

        protected override void SetStatus(IFocus.EStatus status, bool isBegin)
        {
            if (m_Cursor == null) return;

            // Focus and DisableFocus show the cursor at m_FocusTransform, and every other status
            // hides it. isBegin is not used.
            if (status == IFocus.EStatus.Focus || status == IFocus.EStatus.DisableFocus)
            {
                m_Cursor.Show(m_FocusTransform);
            }
            else
            {
                m_Cursor.Hide(m_FocusTransform);
            }
        }

        /// <summary>
        /// Left empty because the cursor is only driven through SetStatus.
        /// </summary>
        public override void Recover()
        {

        }
        protected override void ResetValue()
        {
            base.ResetValue();

            // The cursor anchor defaults to this component's own transform.
            m_FocusTransform = transform;
        }
    }
}
