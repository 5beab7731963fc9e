/*
 * Maps linear indices onto a rectangular grid in two orientations. In the horizontal layout, a
 * group of parallelCount consecutive indices forms one vertical line, so Up/Down step by 1 and
 * Left/Right step by parallelCount. The vertical layout is the transpose of this. ResetQuickValue
 * caches the grid's extent and must be called after seatTotalCount changes, because the
 * parameterless count getters and CorrectIndexByPage read those cached values.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UnityEngine.UI.Menu
{
    public class LayoutNeatRect_Horizontal : ILayoutNeatRect
    {
        public LayoutNeatRect_Horizontal(IMenuNeat menu, ILogistics logistics)
            : base (menu, logistics)
        {
        }

        #region Events
        public override void ResetQuickValue()
        {
            base.ResetQuickValue();

            // This is the number of groups, rounded up. With 10 seats and parallelCount 4, it is 2
            // + 1 = 3. With 3 seats, it is 0 + 1 = 1.
            m_TotalHorizontalCount = m_Logistics.seatTotalCount / m_Menu.parallelCount + (m_Logistics.seatTotalCount % m_Menu.parallelCount > 0 ? 1 : 0);
            // A full group gives parallelCount lines, while fewer seats than parallelCount give
            // just that many. With 10 seats this is 4, and with 3 seats it is 3.
            m_TotalVerticalCount = m_Logistics.seatTotalCount / m_Menu.parallelCount > 0 ? m_Menu.parallelCount : m_Logistics.seatTotalCount;
        }

        #endregion

        
        #region Layout logic.
        /// <summary>
        /// Layout to view.
        /// </summary>
        public override EChangeResult ChangeOption(ref int currIndex, bool restart, EDirection dir)
        {
            switch (dir)
            {
                case EDirection.Up:
                    // Up/Down move by 1 inside a group under the vertical cycle mode. Left/Right
                    // move by parallelCount under the horizontal mode.
                    return StepBack(ref currIndex, restart, m_Menu.verticalCycle);

                case EDirection.Down:
                    return StepForward(ref currIndex, restart, m_Menu.verticalCycle);

                case EDirection.Left:
                    return StepBackColumn(ref currIndex, restart, m_Menu.horizontalCycle);

                case EDirection.Right:
                    return StepForwardColumn(ref currIndex, restart, m_Menu.horizontalCycle);
            }
            // Directions other than the four listed leave currIndex untouched.
            return EChangeResult.Normal;
        }

        public override Vector2 GetContentTotalSize(Vector2 cellSize, int realRowCount, RectOffset padding, int columnCount)
        {
            // The width comes from columnCount and the height from realRowCount, each plus the
            // matching padding.
            return new Vector2(cellSize.x * columnCount + padding.left + padding.right, cellSize.y * realRowCount + padding.top + padding.bottom);
        }

        public override int HV2Index(int horizontal, int vertical)
        {
            // This is the inverse of Index2Horizontal/Index2Vertical. With parallelCount 4, h = 2
            // and v = 1 give 9, and 9 / 4 = 2 and 9 % 4 = 1 give them back.
            return horizontal * m_Menu.parallelCount + vertical;
        }

        public override int Index2Horizontal(int index)
        {
            return index / m_Menu.parallelCount;
        }

        public override int Index2Vertical(int index)
        {
            return index % m_Menu.parallelCount;
        }

        public override int GetTotalHorizontalCount()
        {
            return m_TotalHorizontalCount;
        }

        public override int GetTotalVerticalCount()
        {
            return m_TotalVerticalCount;
        }

        public override int GetTotalHorizontalCount(int cellTotalCount, int parallelCount)
        {
            return cellTotalCount / parallelCount + (cellTotalCount % parallelCount > 0 ? 1 : 0);
        }

        public override int GetTotalVerticalCount(int cellTotalCount, int parallelCount)
        {
            return cellTotalCount / parallelCount > 0 ? parallelCount : cellTotalCount;
        }

        public override int CorrectIndexByPage(int index, int pageW, int pageH)
        {
            // This subtracts pageW full pages of H * V cells and pageH lines of V cells. With H =
            // 3 and V = 4, index 20 with pageW = 1 and pageH = 0 gives 20 - 12 = 8.
            return index + (-pageW) * GetTotalHorizontalCount() * GetTotalVerticalCount() + (-pageH) * GetTotalVerticalCount();
        }
        #endregion

        #region Member variables.
        private int m_TotalVerticalCount;

        private int m_TotalHorizontalCount;
        #endregion
    }



    public class LayoutNeatRect_Vertical : ILayoutNeatRect
    {
        public LayoutNeatRect_Vertical(IMenuNeat menu, ILogistics logistics)
            : base (menu, logistics)
        {
        }

        #region Events
        public override void ResetQuickValue()
        {
            base.ResetQuickValue();

            // These are the horizontal formulas with the roles swapped. With 10 seats and
            // parallelCount 4, H = 4 and V = 3.
            m_TotalHorizontalCount = m_Logistics.seatTotalCount / m_Menu.parallelCount > 0 ? m_Menu.parallelCount : m_Logistics.seatTotalCount;
            m_TotalVerticalCount = m_Logistics.seatTotalCount / m_Menu.parallelCount + (m_Logistics.seatTotalCount % m_Menu.parallelCount > 0 ? 1 : 0);
        }
        #endregion

        
        #region Layout logic.
        /// <summary>
        /// Layout to view.
        /// </summary>
        public override EChangeResult ChangeOption(ref int currIndex, bool restart, EDirection dir)
        {
            switch (dir)
            {
                case EDirection.Left:
                    // In this orientation a group is a horizontal line, so Left/Right move by 1
                    // and Up/Down move by parallelCount.
                    return StepBack(ref currIndex, restart, m_Menu.horizontalCycle);

                case EDirection.Right:
                    return StepForward(ref currIndex, restart, m_Menu.horizontalCycle);

                case EDirection.Up:
                    return StepBackColumn(ref currIndex, restart, m_Menu.verticalCycle);

                case EDirection.Down:
                    return StepForwardColumn(ref currIndex, restart, m_Menu.verticalCycle);
            }
            return EChangeResult.Normal;
        }

        public override Vector2 GetContentTotalSize(Vector2 cellSize, int realRowCount, RectOffset padding, int columnCount)
        {
            return new Vector2(cellSize.x * realRowCount + padding.left + padding.right, cellSize.y * columnCount + padding.top + padding.bottom);
        }

        public override int HV2Index(int horizontal, int vertical)
        {
            // With parallelCount 4, h = 1 and v = 2 give 9, and 9 % 4 = 1 and 9 / 4 = 2 give them
            // back.
            return vertical * m_Menu.parallelCount + horizontal;
        }

        public override int Index2Horizontal(int index)
        {
            return index % m_Menu.parallelCount;
        }

        public override int Index2Vertical(int index)
        {
            return index / m_Menu.parallelCount;
        }

        public override int GetTotalHorizontalCount()
        {
            return m_TotalHorizontalCount;
        }

        public override int GetTotalVerticalCount()
        {
            return m_TotalVerticalCount;
        }

        public override int GetTotalHorizontalCount(int cellTotalCount, int parallelCount)
        {
            return cellTotalCount / parallelCount > 0 ? parallelCount : cellTotalCount;
        }
        
        public override int GetTotalVerticalCount(int cellTotalCount, int parallelCount)
        {
            return cellTotalCount / parallelCount + (cellTotalCount % parallelCount > 0 ? 1 : 0);
        }

        public override int CorrectIndexByPage(int index, int pageW, int pageH)
        {
            // With H = 4 and V = 3, index 20 with pageW = 0 and pageH = 1 gives 20 - 12 = 8.
            return index + (-pageW) * GetTotalHorizontalCount() + (-pageH) * GetTotalHorizontalCount() * GetTotalVerticalCount();
        }
        #endregion

        #region Member variables.
        private int m_TotalVerticalCount;

        private int m_TotalHorizontalCount;
        #endregion
    }
}
