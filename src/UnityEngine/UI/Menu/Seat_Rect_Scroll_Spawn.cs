namespace UnityEngine.UI.Menu
{
    /// <summary>
    /// The seat of a long scrolling list: only seats near the view hold a cell. pageH/pageV count
    /// which copy of a looping list the seat shows.
    /// </summary>
    public class Seat_Rect_Scroll_Spawn : Seat
    {
        private Vector2 m_Position;

        public int pageH { get; set; }
        public int pageV { get; set; }

        /// <summary>
        /// Stores the place; the cell goes there when it arrives.
        /// </summary>
        public void SetPosition(Vector2 position) { m_Position = position; }

        public void RePosition(Vector2 position)
        {
            m_Position = position;
            if (m_Cell != null) m_Cell.SetPosition(position);
        }

        public bool HadCell() { return m_Cell != null; }

        /// <summary>
        /// Gives up the cell, back in its plain look, for another seat.
        /// </summary>
        public ICell SeizeCell()
        {
            ICell cell = m_Cell;
            m_Cell = null;
            if (cell != null) cell.Recover();
            return cell;
        }

        /// <summary>
        /// Pooled and reused cells may come inactive: the cell is shown as the seat is.
        /// </summary>
        public override void PutCell(ICell cell)
        {
            base.PutCell(cell);
            if (cell == null) return;
            cell.SetPosition(m_Position);
            cell.SetAcvive(isActive);
        }
    }
}
