/*
 * Abstract base for cycle policies on a grid where index = row * parallelCount + column, with
 * seatTotalCount cells. Subclasses set mode in their constructor and implement four step methods
 * that update currIndex by reference and return an EChangeResult. The protected helpers find the
 * first or last operable index in a row or column and return -1 when there are no seats.
 */
namespace UnityEngine.UI.Menu
{
    /// <summary>
    /// Abstract of type of cycle.
    /// </summary>
    public abstract class ICycle
    {
        #region Member variables.

        /// <summary>
        /// ILayoutNeat compares this value against the requested mode to decide whether a cached
        /// instance can be reused.
        /// </summary>
        public ECycleMode mode
        {
            get;
            protected set;
        }

        #endregion



        #region Member functions.

        public abstract EChangeResult StepBack(ref int currIndex, bool restart);
        
        public abstract EChangeResult StepBackColumn(ref int currIndex, bool restart);
        
        public abstract EChangeResult StepForward(ref int currIndex, bool restart);
        
        public abstract EChangeResult StepForwardColumn(ref int currIndex, bool restart);

        #endregion


        #region Constructor.

        public ICycle(IMenuNeat menu, ILogistics logi)
        {
            m_Menu = menu;
            m_Logi = logi;
        }

        #endregion


        #region Member variables.

        protected IMenuNeat m_Menu;
        protected ILogistics m_Logi;
        #endregion


        #region Member functions.

        /// <summary>
        /// The scan starts at the row's last slot, clamped to the final seat. For example, with 10
        /// seats, parallelCount 4 and row 2, the start is min(9, 11) = 9. It then moves down past
        /// inoperable cells and stops at 0.
        /// </summary>
        protected int FindLastOptionInRow(int row)
        {
            if (m_Logi.seatTotalCount == 0)
                return -1;

            int lastIndex = Mathematic.Min(m_Logi.seatTotalCount - 1, (row + 1) * m_Menu.parallelCount - 1);
            while (lastIndex > 0 && !m_Menu.IsCellOperable(lastIndex))
            {
                lastIndex--;
            }
                
            return lastIndex;
        }

        protected int FindFirstOptionInRow(int row)
        {
            if (m_Logi.seatTotalCount == 0)
                return -1;
            
            // The scan moves up from the row's first slot. If no operable cell is found, it
            // returns seatTotalCount.
            int firstIndex = row * m_Menu.parallelCount;
            while (firstIndex < m_Logi.seatTotalCount && !m_Menu.IsCellOperable(firstIndex))
            {
                firstIndex++;
            }
            
            return firstIndex;
        }

        protected int FindLastOptionInColumn(int column)
        {
            if (m_Logi.seatTotalCount == 0)
                return -1;

            // The start is this column's cell in the last, possibly partial, row, moved up one row
            // if that cell does not exist. For example, with 10 seats and parallelCount 4, column
            // 1 gives 8 + 1 = 9, while column 3 gives 11, which becomes 7.
            int lastIndex = m_Logi.seatTotalCount / m_Menu.parallelCount * m_Menu.parallelCount + column;
            if (lastIndex >= m_Logi.seatTotalCount)
                lastIndex -= m_Menu.parallelCount;
            while (lastIndex > 0 && !m_Menu.IsCellOperable(lastIndex))
            {
                lastIndex -= m_Menu.parallelCount;
            }
            
            return lastIndex;
        }

        protected int FindFirstOptionInColumn(int column)
        {
            if (m_Logi.seatTotalCount == 0)
                return -1;

            // The scan moves down the column from row 0 in steps of parallelCount. It returns an
            // index at or past seatTotalCount when the column has no operable cell.
            int firstIndex = column;
            while (firstIndex < m_Logi.seatTotalCount && !m_Menu.IsCellOperable(firstIndex))
            {
                firstIndex += m_Menu.parallelCount;
            }
            
            return firstIndex;
        }

        #endregion
    }
}
