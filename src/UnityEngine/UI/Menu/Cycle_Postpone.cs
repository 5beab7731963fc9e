/*
 * Implements the postpone cycle policy for a grid where index = row * parallelCount + column. Each
 * step moves currIndex by 1 within a row or by parallelCount within a column, skipping cells the
 * menu reports as inoperable. When the scan leaves the row or the grid, the restart flag decides
 * the outcome: true wraps to the operable cell at the opposite end of the same row or column, and
 * false leaves the index unchanged. The result is then classified: an unchanged index gives
 * Exceeded, landing on the far operable end gives Edge, landing after a wrap gives Cycle, and
 * anything else gives Normal.
 */
namespace UnityEngine.UI.Menu
{
    /// <summary>
    /// Menu Type: Postpone cycle
    /// 
    /// Behavior of cycle when the edge is met is as follows: 
    /// 1) When the options are met, the current option is changed to Edge-state. (When re-selected, do not react)
    /// 2) when attempt to change option continously, option will cycle to opposite side.
    ///
    /// For example:
    ///   The original option is at the upper side. 
    ///   -  When changes the option into up-direction, it will be set as adge state,
    ///   -  When continues to change into up-direction, the current option will cycle to the lower side.
    /// </summary>
    public class Cycle_Postpone : ICycle
    {
        public Cycle_Postpone(IMenuNeat menu, ILogistics logi)
            : base(menu, logi)
        {
            mode = ECycleMode.Postpone;
        }

        public override EChangeResult StepBack(ref int currIndex, bool restart)
        {
            // With no seats there is nothing to move to, so the index is left untouched and Normal
            // is returned.
            if (m_Logi.seatTotalCount == 0)
                return EChangeResult.Normal;
            
            // The row is captured before the move, so range checks and the Find helpers refer to
            // the starting row.
            int row = currIndex / m_Menu.parallelCount;
            // The original index is kept so the method can restore it and detect that no move
            // happened.
            int tmpIndex = currIndex;
            currIndex = currIndex - 1;
            while (currIndex >= 0 && !m_Menu.IsCellOperable(currIndex))
            {
                --currIndex;
            }
            // The scan has left the row if it ran below zero or below the row's first slot. For
            // example, with parallelCount 4 and a start at 4 (row 1), the first candidate is 3,
            // which is less than 1 * 4, so it is out of the row.
            if (currIndex < 0 || currIndex < row * m_Menu.parallelCount)
            {
                // Continuing the example with 10 seats, restart true wraps to
                // FindLastOptionInRow(1) = min(9, 7) = 7, which returns Cycle. Restart false
                // restores 4 and returns Exceeded.
                if (restart)
                {
                    currIndex = FindLastOptionInRow(row);
                }
                else
                {
                    currIndex = tmpIndex;
                }
            }

            // Exceeded is tested first, so a wrap that lands back on the start, as in a row with
            // one operable cell, counts as no move.
            if (currIndex == tmpIndex)
                return EChangeResult.Exceeded;
            // A normal step that reaches the first operable cell of the row reports Edge. For
            // example, a step from 5 to 4 with parallelCount 4 does this.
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
            
            // Stepping by parallelCount keeps the column fixed, so only the lower bound of the
            // grid needs checking.
            int column = currIndex % m_Menu.parallelCount;
            int tmpIndex = currIndex;
            currIndex = currIndex - m_Menu.parallelCount;
            while (currIndex >= 0 && !m_Menu.IsCellOperable(currIndex))
            {
                currIndex = currIndex - m_Menu.parallelCount;
            }
            // Example with 10 seats and parallelCount 4: a step back from 1 gives -3, and restart
            // true wraps to FindLastOptionInColumn(1) = 9, which returns Cycle.
            if (currIndex < 0)
            {
                if (restart)
                {
                    currIndex = FindLastOptionInColumn(column);
                }
                else
                {
                    currIndex = tmpIndex;
                }
            }

            if (currIndex == tmpIndex)
                return EChangeResult.Exceeded;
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
            int tmpIndex = currIndex;
            currIndex = currIndex + 1;
            while (currIndex < m_Logi.seatTotalCount && !m_Menu.IsCellOperable(currIndex))
            {
                ++currIndex;
            }
            // The scan has left the row if it passed the last seat or the row's last slot. For
            // example, a start at 7 with parallelCount 4 gives 8 > 7, and a start at 9 with 10
            // seats gives 10 > 9.
            if (currIndex > m_Logi.seatTotalCount - 1 || currIndex > (row + 1) * m_Menu.parallelCount - 1)
            {
                if (restart)
                {
                    // The wrap goes to the row's first operable cell. For example, a start at 7
                    // wraps to 4, which returns Cycle.
                    currIndex = FindFirstOptionInRow(row);
                }
                else
                {
                    currIndex = tmpIndex;
                }
            }

            if (currIndex == tmpIndex)
                return EChangeResult.Exceeded;
            // Reaching the last operable cell of the row without a wrap reports Edge. For example,
            // a step from 6 to 7 does this.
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
            int tmpIndex = currIndex;
            currIndex = currIndex + m_Menu.parallelCount;
            // The scan stops at seatTotalCount. In a partial last row, a column with no cell there
            // simply runs past the end.
            while (currIndex < m_Logi.seatTotalCount && !m_Menu.IsCellOperable(currIndex))
            {
                currIndex = currIndex + m_Menu.parallelCount;
            }
            // Example with 10 seats and parallelCount 4: a step forward from 9 gives 13, and
            // restart true wraps to FindFirstOptionInColumn(1) = 1, which returns Cycle.
            if (currIndex > m_Logi.seatTotalCount - 1)
            {
                if (restart)
                {
                    currIndex = FindFirstOptionInColumn(column);
                }
                else
                {
                    currIndex = tmpIndex;
                }
            }

            if (currIndex == tmpIndex)
                return EChangeResult.Exceeded;
            if (currIndex == FindLastOptionInColumn(column))
                return EChangeResult.Edge;
            if (currIndex == FindFirstOptionInColumn(column))
                return EChangeResult.Cycle;
            return EChangeResult.Normal;
        }
    }
}
