namespace UnityEngine.UI.Menu
{
    /// <summary>
    /// The seat of a scrolling grid of placed cells: a cell scrolled far out of view is hidden,
    /// but the option stays active so the focus can still move onto it.
    /// </summary>
    public class Seat_Rect_Scroll_Preset : Seat
    {
        public void HideSwitch(bool hide)
        {
            if (m_Cell != null) m_Cell.gameObject.SetActive(isActive && !hide);
        }
    }
}
