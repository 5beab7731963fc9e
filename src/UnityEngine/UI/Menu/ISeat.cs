using UnityEngine.Events;

namespace UnityEngine.UI.Menu
{
    /// <summary>
    /// The slot at one menu index. It keeps the option's state (active, enabled, focused, focus
    /// distance, content) and hands it on to the cell it holds; a seat may be without a cell for a
    /// while (scroll menus) and replays its state when it gets one.
    /// </summary>
    public abstract class ISeat
    {
        protected ICell m_Cell;
        private IContent m_Content;
        private bool m_IsFocus;
        private UnityAction<int, EasyKeyCode, IClick.EClickMode, int> m_OnClick;

        public int seatIndex { get; private set; }
        /// <summary>
        /// Whether the option is shown and can be chosen; not changed by hiding its cell.
        /// </summary>
        public bool isActive { get; private set; } = true;
        public bool isEnable { get; private set; } = true;
        public int focusDistance { get; private set; }

        public void SetIndex(int index) { seatIndex = index; }

        public void AddListener(UnityAction<int, EasyKeyCode, IClick.EClickMode, int> onClick) { m_OnClick += onClick; }

        /// <summary>
        /// Takes the cell: its clicks are reported with this seat's index, and it shows the
        /// seat's content.
        /// </summary>
        public virtual void PutCell(ICell cell)
        {
            m_Cell = cell;
            if (cell == null) return;
            cell.SetOnClickCallback(OnClickCell);
            if (m_Content != null) cell.SetContent(m_Content);
        }

        private void OnClickCell(EasyKeyCode key, IClick.EClickMode mode, int parameter)
        {
            if (m_OnClick != null) m_OnClick(seatIndex, key, mode, parameter);
        }

        public void SetCellContent<T>(T content) where T : IContent
        {
            m_Content = content;
            if (m_Cell != null) m_Cell.SetContent(content);
        }

        public void SetAcvive(bool active)
        {
            isActive = active;
            if (m_Cell != null) m_Cell.SetAcvive(active);
        }

        public void SetEnable(bool enable)
        {
            isEnable = enable;
            if (m_Cell != null) m_Cell.SetStatus(isEnable, m_IsFocus);
        }

        public void SetFocus(bool isFocus)
        {
            m_IsFocus = isFocus;
            if (m_Cell != null) m_Cell.SetStatus(isEnable, m_IsFocus);
        }

        public void QuickSetStatus()
        {
            if (m_Cell != null) m_Cell.QuickSetStatus(isEnable, m_IsFocus);
        }

        public void OnUpdate()
        {
            if (m_Cell != null) m_Cell.OnUpdate();
        }

        public void SetSiblingIndex(int index)
        {
            if (m_Cell != null) m_Cell.SetSiblingIndex(index);
        }

        public void SetFocusDistance(int distance)
        {
            focusDistance = distance;
            if (m_Cell != null) m_Cell.SetFocusDistance(distance);
        }
    }
}
