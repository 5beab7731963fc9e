namespace UnityEngine.UI.Menu
{
    /// <summary>
    /// Menu Type: not cycle. 
    /// 
    /// Behavior of cycle when the edge is met is as follows: 
    /// 1) When the options are met, the current option is changed to Edge-state, and re-selected,
    /// 2) when the Edge option is re-selected, neither edge-state nor cycle-state will be entered. Editor just returns Exceeded result.
    ///
    /// For example:
    ///   The original option is at the upper side. 
    ///   -  When changes the option into up-direction, it will be set as adge state,
    ///   -  When continses to change into up-direction, the current option will not be changed, also not into cycle or edge state.
    /// </summary>
    public class Cycle_None : ICycle
    {
        public Cycle_None(IMenuNeat menu, ILogistics logi)
            : base(menu, logi)
        {
            mode = ECycleMode.None;
        }

        /// <summary>
        /// Moves one cell back within the row and never wraps; if no operable cell exists before
        /// the row start the index is left unchanged and Exceeded is returned.
        /// </summary>
        public override EChangeResult StepBack(ref int currIndex, bool restart)
        {
            if (m_Logi.seatTotalCount == 0)
                return EChangeResult.Normal;
            
            int row = currIndex / m_Menu.parallelCount;
            int tmpIndex = currIndex;
            currIndex = currIndex - 1;
            while (currIndex >= 0 && !m_Menu.IsCellOperable(currIndex))
            {
                --currIndex;
            }
            // Restores the starting index so the caller keeps its selection when the move is
            // refused.
            if (currIndex < 0 || currIndex < row * m_Menu.parallelCount)
                currIndex = tmpIndex;

            // Any unchanged index reports Exceeded, including a refused move from an edge option.
            if (currIndex == tmpIndex)
                return EChangeResult.Exceeded;
            if (currIndex == FindFirstOptionInRow(row))
                return EChangeResult.Edge;
            return EChangeResult.Normal;
        }

        public override EChangeResult StepBackColumn(ref int currIndex, bool restart)
        {
            if (m_Logi.seatTotalCount == 0)
                return EChangeResult.Normal;

            int tmpIndex = currIndex;
            currIndex = currIndex - m_Menu.parallelCount;
            while (currIndex >= 0 && !m_Menu.IsCellOperable(currIndex))
            {
                currIndex = currIndex - m_Menu.parallelCount;
            }
            if (currIndex < 0)
                currIndex = tmpIndex;

            if (currIndex == tmpIndex)
                return EChangeResult.Exceeded;
            // The column is taken from the starting index; a column step never changes it.
            if (currIndex == FindFirstOptionInColumn(tmpIndex % m_Menu.parallelCount))
                return EChangeResult.Edge;
            return EChangeResult.Normal;
        }

        /// <summary>
        /// Forward counterpart within the row; it stops at the last operable cell of the row or of
        /// the list.
        /// </summary>
        public override EChangeResult StepForward(ref int currIndex, bool restart)
        {
            if (m_Logi.seatTotalCount == 0)
                return EChangeResult.Normal;
            
            int row = currIndex / m_Menu.parallelCount;
            int tmpIndex = currIndex;
            currIndex = currIndex + 1;
            while (currIndex < m_Logi.seatTotalCount && !m_Menu.IsCellOperable(currIndex))
            {
                ++currIndex;
            }
            // A short final row ends at seatTotalCount - 1 rather than at the full row bound.
            if (currIndex > m_Logi.seatTotalCount - 1 || currIndex > (row + 1) * m_Menu.parallelCount - 1)
                currIndex = tmpIndex;

            if (currIndex == tmpIndex)
                return EChangeResult.Exceeded;
            if (currIndex == FindLastOptionInRow(row))
                return EChangeResult.Edge;
            return EChangeResult.Normal;
        }

        public override EChangeResult StepForwardColumn(ref int currIndex, bool restart)
        {
            if (m_Logi.seatTotalCount == 0)
                return EChangeResult.Normal;

            int tmpIndex = currIndex;
            currIndex = currIndex + m_Menu.parallelCount;
            while (currIndex < m_Logi.seatTotalCount && !m_Menu.IsCellOperable(currIndex))
            {
                currIndex = currIndex + m_Menu.parallelCount;
            }
            if (currIndex > m_Logi.seatTotalCount - 1)
                currIndex = tmpIndex;

            if (currIndex == tmpIndex)
                return EChangeResult.Exceeded;
            // Edge means the new cell is the last operable one in the column, so the next forward
            // step will be Exceeded.
            if (currIndex == FindLastOptionInColumn(tmpIndex % m_Menu.parallelCount))
                return EChangeResult.Edge;
            return EChangeResult.Normal;
        }
    }
}
