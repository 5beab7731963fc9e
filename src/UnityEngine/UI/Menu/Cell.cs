/*
 * Shows a Content item's text in a UI Text component on the same GameObject. SetContent filters
 * the input and SetText writes it, while Reset or the Regain Value menu item fill the Text
 * reference.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UnityEngine.UI.Menu
{
    /// <summary>
    /// Implements a basic cell with given content.
    /// </summary>
    [AddComponentMenu("UI/iMenu/Cell")]
    public class Cell : ICell
    {
        [SerializeField]
        [HideInInspector]
        private Text m_Text;

        public Text text
        {
            get { return m_Text; }
            set { m_Text = value; }
        }

        public override void SetContent<T>(T content)
        {
            // Any T that is not a Content, including null, is ignored.
            if (!(content is Content)) return;

            Content c = content as Content;
            SetText(c.text);
        }

        protected void SetText(string text)
        {
            if (m_Text != null) m_Text.text = text;
        }

        void Reset()
        {
            RegainValue();
        }

        [ContextMenu("Regain Value")]
        public void RegainValue()
        {
            m_Text = GetComponent<Text>();
        }
    }
}
