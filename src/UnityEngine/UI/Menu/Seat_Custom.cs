namespace UnityEngine.UI.Menu
{
    /// <summary>
    /// The seat of a hand-placed menu: its neighbours are the indices set on its cell.
    /// </summary>
    public class Seat_Custom : Seat
    {
        /// <summary>
        /// Index of the option in that direction; its own index for None or without a cell.
        /// </summary>
        public int CheckNextOptionIndex(EDirection dir)
        {
            if (m_Cell == null) return seatIndex;
            switch (dir)
            {
                case EDirection.Up: return m_Cell.upOptionIndex;
                case EDirection.Down: return m_Cell.downOptionIndex;
                case EDirection.Left: return m_Cell.leftOptionIndex;
                case EDirection.Right: return m_Cell.rightOptionIndex;
            }
            return seatIndex;
        }
    }
}
