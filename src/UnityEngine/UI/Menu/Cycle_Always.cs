namespace UnityEngine.UI.Menu
{
    /// <summary>
    /// Menu Type: always cycle.
    ///  
    /// Behavior of cycle when  the edge is met is as follows: 
    /// 1) When the options are met, the current option is changed to Edge-state, and re-selected,
    /// 2) when the Edge option is re-selected, the options returns to the opposite side to cycle menu.
    /// 
    /// For example:
    ///   The original option is at the upper side. 
    ///   -  When changes the option into up-direction, it will be set as adge state,
    ///   -  When continues to change into up-direction, it will cycle to the lower side.
    /// </summary>
    public class Cycle_Always : ICycle
    {
        public Cycle_Always(IMenuNeat menu, ILogistics logi)
            : base(menu, logi)
        {
            mode = ECycleMode.Always;
        }

        /// <summary>
        /// Moves one cell back within the current row; past the row start it wraps to the last
        /// operable cell in that row. Edge means it landed on the first option, Cycle means it
        /// wrapped.
        /// </summary>
        public override EChangeResult StepBack(ref int currIndex, bool restart)
        {
            if (m_Logi.seatTotalCount == 0)
                return EChangeResult.Normal;
            
            // Row of the starting cell, e.g. index 7 with parallelCount 3 is row 2, spanning
            // indices 6 to 8.
            int row = currIndex / m_Menu.parallelCount;
            currIndex = currIndex - 1;
            while (currIndex >= 0 && !m_Menu.IsCellOperable(currIndex))
            {
                --currIndex;
            }

            // Below the row start means the skip loop ran into the previous row, which counts as
            // leaving this row.
            if (currIndex < 0 || currIndex < row * m_Menu.parallelCount)
            {
                currIndex = FindLastOptionInRow(row);
            }

            // Edge is tested first, so a row with a single option reports Edge and never Cycle.
            if (currIndex == FindFirstOptionInRow(row))
                return EChangeResult.Edge;
            if (currIndex == FindLastOptionInRow(row))
                return EChangeResult.Cycle;
            return EChangeResult.Normal;
        }

        public override EChangeResult StepBackColumn(ref int currIndex, bool restart)
        {
            if (m_Logi.seatTotalCount == 0)
                return EChangeResult.Normal;

            // Column steps move by parallelCount, e.g. index 7 to 4 when parallelCount is 3.
            int column = currIndex % m_Menu.parallelCount;
            currIndex = currIndex - m_Menu.parallelCount;
            while (currIndex >= 0 && !m_Menu.IsCellOperable(currIndex))
            {
                currIndex = currIndex - m_Menu.parallelCount;
            }

            if (currIndex < 0)
            {
                currIndex = FindLastOptionInColumn(column);
            }

            if (currIndex == FindFirstOptionInColumn(column))
                return EChangeResult.Edge;
            if (currIndex == FindLastOptionInColumn(column))
                return EChangeResult.Cycle;
            return EChangeResult.Normal;
        }

        public override EChangeResult StepForward(ref int currIndex, bool restart)
        {
            if (m_Logi.seatTotalCount == 0)
                return EChangeResult.Normal;
            
            int row = currIndex / m_Menu.parallelCount;
            currIndex = currIndex + 1;
            while (currIndex < m_Logi.seatTotalCount && !m_Menu.IsCellOperable(currIndex))
            {
                ++currIndex;
            }

            // The end bound of the row is (row + 1) * parallelCount - 1, e.g. 8 for row 2 with
            // parallelCount 3.
            if (currIndex > m_Logi.seatTotalCount - 1 || currIndex > (row + 1) * m_Menu.parallelCount - 1)
            {
                currIndex = FindFirstOptionInRow(row);
            }

            if (currIndex == FindLastOptionInRow(row))
                return EChangeResult.Edge;
            if (currIndex == FindFirstOptionInRow(row))
                return EChangeResult.Cycle;
            return EChangeResult.Normal;
        }

        public override EChangeResult StepForwardColumn(ref int currIndex, bool restart)
        {
            if (m_Logi.seatTotalCount == 0)
                return EChangeResult.Normal;

            int column = currIndex % m_Menu.parallelCount;
            currIndex = currIndex + m_Menu.parallelCount;
            while (currIndex < m_Logi.seatTotalCount && !m_Menu.IsCellOperable(currIndex))
            {
                currIndex = currIndex + m_Menu.parallelCount;
            }

            // Only the end of the list is checked, since adding parallelCount always keeps the
            // column.
            if (currIndex > m_Logi.seatTotalCount - 1)
            {
                currIndex = FindFirstOptionInColumn(column);
            }

            if (currIndex == FindLastOptionInColumn(column))
                return EChangeResult.Edge;
            if (currIndex == FindFirstOptionInColumn(column))
                return EChangeResult.Cycle;
            return EChangeResult.Normal;
        }
    }
}
