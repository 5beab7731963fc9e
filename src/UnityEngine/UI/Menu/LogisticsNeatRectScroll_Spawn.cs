/*
 * Drives a grid scroll menu that keeps one seat per content item but only enough cell instances to
 * fill the visible range, moving those cells between seats as the view scrolls. CreateAllCell
 * builds the seats, reuses or creates cells, places them around the center through AllocationCell,
 * then sizes the table and decides whether each axis may loop. On later updates Execute calls
 * IsReassignCell, which repositions the seats in a window around the center and, when a seat there
 * is empty, takes cells from seats outside the window and hands them to AllocationCell and
 * FillUpCell. Looping is handled with pages: m_PageH and m_PageV count how often the choice
 * wrapped, and each seat records which copy of the grid it is drawn on, one grid width or height
 * per page.
 */
using UnityEngine.Events;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.UI.Menu
{
    public class LogisticsNeatRectScroll_Spawn : ILogisticsNeatRectScroll
    {
        /// <summary>
        /// One seat per content item, indexed by content position; seats outside the window around
        /// the center give up their cells when IsReassignCell needs them.
        /// </summary>
        Seat_Rect_Scroll_Spawn[] m_AllSeats;

        /// <summary>
        /// Effective loop flags set in CreateAllCell: true only when the menu asks for a loop on
        /// that axis and the grid has at least m_MinHorizontalCount (or m_MinVerticalCount) entries
        /// along it.
        /// </summary>
        bool m_IsLoop_H;
        bool m_IsLoop_V;

        /// <summary>
        /// Choice index before the last move or click; CheckPage compares it with m_Choosed to
        /// detect a wrap.
        /// </summary>
        int m_PrevChoosed;

        /// <summary>
        /// Number of wraps of the choice along each axis, negative for wraps backwards;
        /// CorrectScrollBarValue uses them to aim at the chosen copy, and a click sets them to the
        /// clicked seat's page.
        /// </summary>
        int m_PageH;
        int m_PageV;

        /// <summary>
        /// Every seat position starts from this offset; for a 100×50 cell it is (50, -25).
        /// </summary>
        Vector2 m_OriginalPosition;

        /// <summary>
        /// Including blank dimension
        /// </summary>
        Vector2 m_AllCellTotalSize;

        public LogisticsNeatRectScroll_Spawn(RectMenu menu) : base(menu)
        {
        }

        protected override ISeat[] allSeats
        {
            get
            {
                return m_AllSeats;
            }
        }

        /// <summary>
        /// Normalized horizontal scroll position: the table moves left as it scrolls, so x is
        /// negated; a move range of 400 and x = -100 give 0.25. With no room to move it reads 0.
        /// </summary>
        protected override float m_SBCurrValue_H
        {
            get
            {
                // Max size cell can move distance.
                if (Mathematic.Approximate(m_MoveRangeHorizontal, 0))
                {
                    return 0;
                }

                return -1 * m_CellTable.anchoredPosition.x / m_MoveRangeHorizontal;
            }

            // Outside a loop the value is clamped to 0..1; on a looping axis it passes through
            // unclamped, so the table can move beyond either end, where page copies of the seats
            // are placed.
            set
            {
                // Max size cell can move distance.
                if (Mathematic.Approximate(m_MoveRangeHorizontal, 0))
                {
                    m_CellTable.anchoredPosition = new Vector2(0, m_CellTable.anchoredPosition.y);
                    return;
                }

                if (m_IsLoop_H == false)
                {
                    value = Mathematic.Clamp01(value);
                }

                float correctValue = -1 * value * m_MoveRangeHorizontal;

                m_CellTable.anchoredPosition = new Vector2(correctValue, m_CellTable.anchoredPosition.y);
            }
        }

        /// <summary>
        /// Vertical counterpart; y is not negated because the table moves up (positive y) as the
        /// view scrolls down from the top anchor.
        /// </summary>
        protected override float m_SBCurrValue_V
        {
            get
            {
                if (Mathematic.Approximate(m_MoveRangeVertical, 0))
                {
                    return 0;
                }

                return 1 * m_CellTable.anchoredPosition.y / m_MoveRangeVertical;
            }

            set
            {
                if (Mathematic.Approximate(m_MoveRangeVertical, 0))
                {
                    m_CellTable.anchoredPosition = new Vector2(m_CellTable.anchoredPosition.x, 0);
                    return;
                }

                if (m_IsLoop_V == false)
                {
                    value = Mathematic.Clamp01(value);
                }

                float correctValue = 1 * value * m_MoveRangeVertical;

                m_CellTable.anchoredPosition = new Vector2(m_CellTable.anchoredPosition.x, correctValue);
            }
        }

        public override void Initialize()
        {
            base.Initialize();

            ResetScrollFactor(m_Menu.scrollDuration);
            m_ShowRange = m_Menu.showRange;

            // Padding is zeroed on each looping axis, so there m_AllCellTotalSize, the stride
            // between page copies, equals the whole content size.
            m_Menu.padding = new RectOffset(m_Menu.isHorizontalLoop ? 0 : m_Menu.padding.left, m_Menu.isHorizontalLoop ? 0 : m_Menu.padding.right,
                                                        m_Menu.isVerticalLoop ? 0 : m_Menu.padding.top, m_Menu.isVerticalLoop ? 0 : m_Menu.padding.bottom);

            // Anchoring the table at its top-left and resetting it makes anchoredPosition (0,0)
            // read as scroll value 0 on both axes.
            if (m_CellTable != null)
            {
                m_CellTable.anchorMin = new Vector2(0, 1);
                m_CellTable.anchorMax = new Vector2(0, 1);

                m_CellTable.anchoredPosition = Vector2.zero;
            }

            m_Layout.Initialize();
            // Starting point for the first wrap check in CheckPage.
            m_PrevChoosed = m_Choosed;
        }

        /// <summary>
        /// The layout moves m_Choosed first, then the page counters are updated before focusing, so
        /// the scroll target follows the chosen copy.
        /// </summary>
        public override EChangeResult ChangeOption(bool restart, EDirection direction)
        {
            EChangeResult changeStatus = m_Layout.ChangeOption(ref m_Choosed, restart, direction);

            // On a looping axis reaching an end is reported as an ordinary move, since the choice
            // wraps rather than stops.
            if (IsLoop(direction))
            {
                changeStatus = EChangeResult.Normal;
            }

            CheckPage(direction);

            SetFocus(m_Choosed);
            return changeStatus;
        }

        bool IsLoop(EDirection direction)
        {
            switch (direction)
            {
                case EDirection.Up:
                case EDirection.Down:
                    return m_IsLoop_V;

                case EDirection.Right:
                case EDirection.Left:
                    return m_IsLoop_H;

                default:
                    return false;
            }
        }

        /// <summary>
        /// A move whose index does not advance in the pressed direction is counted as a wrap and
        /// shifts that axis's page by one. Example: three rows of one column, choice 2, press Down;
        /// if the layout wraps to 0, then 0 &lt;= 2 and m_PageV goes from 0 to 1.
        /// </summary>
        void CheckPage(EDirection dir)
        {
            switch (dir)
            {
                case EDirection.Up:
                    if (m_Choosed >= m_PrevChoosed)
                    {
                        m_PageV--;
                    }
                    break;

                case EDirection.Down:
                    if (m_Choosed <= m_PrevChoosed)
                    {
                        m_PageV++;
                    }
                    break;

                case EDirection.Right:
                    if (m_Choosed <= m_PrevChoosed)
                    {
                        m_PageH++;
                    }
                    break;

                case EDirection.Left:
                    if (m_Choosed >= m_PrevChoosed)
                    {
                        m_PageH--;
                    }
                    break;
            }

            // Recorded for every direction so the next comparison starts from this choice.
            m_PrevChoosed = m_Choosed;
        }

        /// <summary>
        /// Returns only the pooled cells, not one per item; null contents return null before the
        /// seats are touched.
        /// </summary>
        protected override ICell[] CreateAllCell<T>(List<T> contents)
        {
            if (contents == null)
            {
                return null;
            }

            // Cells from the previous build are queued so CreateCells can reuse them.
            ICell[] oldCells = m_Menu.allCells;
            m_AllSeats = null;

            int contentCount = contents.Count;
            m_OriginalPosition = new Vector2(m_Menu.cellSize.x * 0.5f, -m_Menu.cellSize.y * 0.5f); //因為cell的錨點在左上角 所以需要先做位移

            CreateSeat(contents, m_Menu.cellSize, m_Menu.padding, OnClickCell);


            // Only as many cells as the show range needs, and never more than there are items.
            int needCellCountInList = GetElementCount(m_Menu.showRange, m_Menu.cellSize);
            needCellCountInList = Mathematic.Min(needCellCountInList, contentCount);
            ICell[] cellInList = CreateCells(needCellCountInList, new Queue<ICell>(oldCells));


            // At this point the loop flags are still those of the previous build (false on the
            // first), since they are set further down.
            AllocationCell(new Queue<ICell>(cellInList), GetCenterIndex_H(), GetCenterIndex_V(), OnAssigned);
            SyncBarValue();

            CalculateRangeParameters();


            CheckDragStatus();
            // A requested loop is refused when the grid has fewer entries on that axis than the
            // minimum, for example 2 columns against a minimum of 3.
            m_IsLoop_H = m_Menu.isHorizontalLoop && !(m_Layout.GetTotalHorizontalCount() < m_MinHorizontalCount);
            m_IsLoop_V = m_Menu.isVerticalLoop && !(m_Layout.GetTotalVerticalCount() < m_MinVerticalCount);

            // Unrestricted lets the table travel past its bounds to reach page copies; Elastic
            // springs it back when nothing loops.
            if (m_IsLoop_H || m_IsLoop_V)
            {
                m_Menu.scrollRect.movementType = ScrollRect.MovementType.Unrestricted;
            }
            else
            {
                m_Menu.scrollRect.movementType = ScrollRect.MovementType.Elastic;
            }

            if (m_IsLoop_H)
            {
                m_Menu.horizontalCycle = ECycleMode.Always;
            }

            if (m_IsLoop_V)
            {
                m_Menu.verticalCycle = ECycleMode.Always;
            }

            // Focus-on-drag stays on only if every loop the menu asked for was granted.
            if (m_Menu.focusOnDrag == true)
            {
                if (m_IsLoop_H != m_Menu.isHorizontalLoop || m_IsLoop_V != m_Menu.isVerticalLoop)
                {
                    m_Menu.focusOnDrag = false;
                }
            }

            return cellInList;
        }

        /// <summary>
        /// Places seat i at its grid position on page 0 and gives it its content and click
        /// listener. Example: cell 100×50, padding left 10 and top 5, h = 2, v = 1 gives (50, -25)
        /// + (210, -55) = (260, -80).
        /// </summary>
        void CreateSeat<T>(List<T> contents, Vector2 cellSize, RectOffset padding, UnityAction<int, EasyKeyCode, IClick.EClickMode, int> onClickSeat) where T : IContent
        {
            m_AllSeats = new Seat_Rect_Scroll_Spawn[contents.Count];

            m_Layout.ResetQuickValue();
            for (int index = 0; index < contents.Count; index++)
            {
                int h = m_Layout.Index2Horizontal(index);
                int v = m_Layout.Index2Vertical(index);

                m_AllSeats[index] = new Seat_Rect_Scroll_Spawn();
                m_AllSeats[index].SetPosition(m_OriginalPosition + new Vector2(h * cellSize.x + padding.left, v * -cellSize.y + -padding.top));
                m_AllSeats[index].SetIndex(index);

                m_AllSeats[index].AddListener(onClickSeat);

                m_AllSeats[index].SetCellContent(contents[index]);
            }
        }

        /// <summary>
        /// Fills count slots, first from the reserve queue and then with new instances. If an
        /// instance comes back null, the array is returned at once with that slot and all later
        /// ones null; a cell without a RectTransform ends filling early as well, but the leftover
        /// reserve is still recycled.
        /// </summary>
        ICell[] CreateCells(int count, Queue<ICell> reserve)
        {
            ICell[] cells = new ICell[count];
            Transform parent = m_Menu.GetParentOfCells();

            for (int i = 0; i < count; i++)
            {
                // Re use cell can reduce performance consumption of instantiate.
                if (reserve.Count > 0)
                {
                    cells[i] = reserve.Dequeue();
                }
                // Create cell instance.
                else
                {
                    cells[i] = GetCellInstance(i + 1);
                }

                if (cells[i] == null)
                {
                    return cells;
                }

                RectTransform cellRect = cells[i].GetComponent<RectTransform>();

                if (cellRect == null)
                {
                    break;
                }

                // Top-left anchor with a centre pivot matches the seat positions built from
                // m_OriginalPosition.
                cellRect.anchorMin = new Vector2(0, 1);
                cellRect.anchorMax = new Vector2(0, 1);
                cellRect.pivot = new Vector2(0.5f, 0.5f);

                cells[i].name = "Cell_" + i;
                cells[i].transform.SetParent(parent, false);
                cells[i].transform.localScale = Vector3.one; //因為給parent Layout 調整大小的過程會讓cell大小產生歪斜

                cells[i].Instantiate();
                cells[i].Initialize();
            }

            // Old cells beyond the number needed are handed to RecycleCellInstance.
            while (reserve.Count > 0)
            {
                RecycleCellInstance(reserve.Dequeue());
            }

            return cells;
        }

        /// <summary>
        /// Sizes the table from the item count and works out how far it can move on each axis; with
        /// no items or no scroll view it returns without changing anything.
        /// </summary>
        void CalculateRangeParameters()
        {
            if (seatTotalCount == 0)
            {
                return;
            }

            if (m_Menu.scrollRect == null)
            {
                return;
            }

            // rowCount rounds up and columnCount is capped at parallelCount: 7 items with
            // parallelCount 3 give 3 rows of 3 columns, and 2 items give 1 row of 2 columns.
            int rowCount = seatTotalCount / m_Menu.parallelCount + (seatTotalCount % m_Menu.parallelCount > 0 ? 1 : 0);
            int columnCount = (seatTotalCount / m_Menu.parallelCount > 0) ? m_Menu.parallelCount : seatTotalCount;

            m_ContentTotalSize = m_Layout.GetContentTotalSize(m_Menu.cellSize, columnCount, m_Menu.padding, rowCount);

            // Grid size without padding, used as the offset between page copies.
            m_AllCellTotalSize = m_ContentTotalSize - new Vector2((m_Menu.padding.left + m_Menu.padding.right), (m_Menu.padding.top + m_Menu.padding.bottom));

            if (m_CellTable != null)
            {
                m_CellTable.sizeDelta = m_ContentTotalSize;

                // Max size cell can move distance.
                m_MoveRangeHorizontal = m_CellTable.sizeDelta.x - m_ShowRange.x;
                // Floored at 0 so content smaller than the view cannot scroll; for example content
                // 300 in a 500 view gives -200, stored as 0, and the scroll value then reads 0.
                m_MoveRangeHorizontal = Mathematic.Max(m_MoveRangeHorizontal, 0);

                // Max size cell can move distance.
                m_MoveRangeVertical = m_CellTable.sizeDelta.y - m_ShowRange.y;
                m_MoveRangeVertical = Mathematic.Max(m_MoveRangeVertical, 0);

            }

            // Bar state and position are set only after the move ranges they depend on.
            SetScrollBarState();
            CorrectScrollBarValue(m_Choosed);
        }

        /// <summary>
        /// Passes each axis the 1-based position of the chosen entry; on a looping axis that
        /// position is shifted by whole grids for the current page, so 4 columns, column 1 and
        /// m_PageH = 2 give 1 + 1 + 8 = 10. CorrectBar runs when either call reports an adjustment.
        /// </summary>
        protected override void CorrectScrollBarValue(int index)
        {
            bool isAdjust = CorrectScrollBarValue(ref m_TargetValueH, m_ContentTotalSize.x, m_ShowRange.x, m_Menu.cellSize.x, m_Menu.padding.left, m_Menu.edgeDistence.right, m_Menu.edgeDistence.left, !m_IsLoop_H ? m_Layout.Index2Horizontal(index) + 1 : m_Layout.Index2Horizontal(index) + 1 + (m_Layout.GetTotalHorizontalCount() * m_PageH));
            bool isAdjust_V = CorrectScrollBarValue(ref m_TargetValueV, m_ContentTotalSize.y, m_ShowRange.y, m_Menu.cellSize.y, m_Menu.padding.top, m_Menu.edgeDistence.bottom, m_Menu.edgeDistence.top, !m_IsLoop_V ? m_Layout.Index2Vertical(index) + 1 : m_Layout.Index2Vertical(index) + 1 + (m_Layout.GetTotalVerticalCount() * m_PageV));

            if (isAdjust || isAdjust_V)
            {
                CorrectBar();
            }
        }

        /// <summary>
        /// The cell template is hidden so it never shows as a live entry; its parent then becomes
        /// the parent of the cells. A template with no parent (a prefab) is passed over.
        /// </summary>
        public override Transform FindParentOfCells(GetCellInstanceParentDelegate getCellInstanceParentMethod)
        {
            // A parent set explicitly on the menu wins over every fallback below.
            if (m_Menu.GetParentOfCells() != null)
            {
                return m_Menu.GetParentOfCells();
            }

            if (m_Menu.cellOriginal != null && m_Menu.cellOriginal.transform.parent != null)
            {
                m_Menu.cellOriginal.SetAcvive(false);
                return m_Menu.cellOriginal.transform.parent;
            }

            // Without a template parent, cells go under the scroll view's content, or under the
            // menu itself when there is no scroll view.
            if (m_Menu.scrollRect != null)
            {
                return m_Menu.scrollRect.content;
            }

            return m_Menu.transform;
        }

        /// <summary>
        /// When exactly one axis loops, the other axis's scroll value is written back through its
        /// setter, which clamps it to 0..1; this keeps that axis in range while the scroll view
        /// runs unrestricted for the looping one. Cells are then reassigned around the current
        /// center.
        /// </summary>
        public override void Execute()
        {
            if (m_IsLoop_H != m_IsLoop_V)
            {
                if (m_IsLoop_H == false)
                {
                    m_SBCurrValue_H = m_SBCurrValue_H;
                }
                else
                {
                    m_SBCurrValue_V = m_SBCurrValue_V;
                }
            }

            IsReassignCell(GetCenterIndex_H(), GetCenterIndex_V(), OnAssigned);
        }

        /// <summary>
        /// Runs after cells are placed, so the focus distances match the new seat pages.
        /// </summary>
        void OnAssigned()
        {
            RecalculateFocusDistance(m_Choosed);
        }

        /// <summary>
        /// Walks a window of grid positions around the center, extending m_MinHorizontalCount / 2
        /// to either side, which is 5 columns for a minimum of 4 or 5. Seats in the window that
        /// hold a cell are moved to the page copy their position falls on. If any seat in the
        /// window is empty, cells are taken from every seat outside the window and handed to
        /// AllocationCell; otherwise only onAssigned runs.
        /// </summary>
        void IsReassignCell(int center_H, int center_V, UnityAction onAssigned)
        {
            if (m_AllSeats == null)
            {
                return;
            }

            Queue<ICell> movingTempContainer = new Queue<ICell>();
            List<int> virtualIndexList = new List<int>();

            int centerPageH = m_Layout.Index2Horizontal(m_Choosed);
            centerPageH += (m_Layout.GetTotalHorizontalCount() * m_PageH);
            int centerPageV = m_Layout.Index2Vertical(m_Choosed);
            centerPageV += (m_Layout.GetTotalVerticalCount() * m_PageV);

            bool isNeedReassigne = false;

            int for_H = center_H + m_MinHorizontalCount / 2;
            int for_V = center_V + m_MinVerticalCount / 2;

            for (int h = (center_H - m_MinHorizontalCount / 2); h <= for_H; h++)
            {
                for (int v = (center_V - m_MinVerticalCount / 2); v <= for_V; v++)
                {
                    int horizontalCount = m_Layout.GetTotalHorizontalCount();
                    int verticalCount = m_Layout.GetTotalVerticalCount();

                    // Off-grid positions are skipped on an axis that does not loop; on a looping
                    // axis they map to a page copy instead.
                    if (m_IsLoop_H == false)
                    {
                        if (h < 0)
                        {
                            continue;
                        }
                        if (h > horizontalCount - 1)
                        {
                            continue;
                        }
                    }

                    if (m_IsLoop_V == false)
                    {
                        if (v < 0)
                        {
                            continue;
                        }
                        if (v > verticalCount - 1)
                        {
                            continue;
                        }
                    }

                    int newindex = m_Layout.HV2Index(h, v);

                    // ex. totalhorizontalCount = 3
                    //                       h = -1
                    //          newpage = (-1 + 1) / 3
                    // newpage will be zero

                    int realPageH = (h < 0 ? h + 1 : h) / horizontalCount;
                    // With the +1 and the decrement this is floor division, since C# division
                    // truncates toward zero: with 3 columns, h from -1 to -3 gives page -1, h = -4
                    // gives (-3)/3 - 1 = -2, and h = 3 gives page 1.
                    if (h < 0)
                    {
                        realPageH--;
                    }

                    int realPageV = (v < 0 ? v + 1 : v) / verticalCount;
                    if (v < 0)
                    {
                        realPageV--;
                    }

                    // CorrectIndexByPage turns the page-shifted index into a seat index; any
                    // result outside the seat array is skipped.
                    newindex = m_Layout.CorrectIndexByPage(newindex, realPageH, realPageV);

                    if (newindex < 0 || newindex > m_AllSeats.Length - 1)
                    {
                        continue;
                    }

                    // virtualIndexList collects every seat the window covers; seats not in it may
                    // give up their cells below.
                    if (virtualIndexList.Contains(newindex) == false)
                    {
                        virtualIndexList.Add(newindex);
                    }

                    Seat_Rect_Scroll_Spawn seat = m_AllSeats[newindex];
                    if (seat.HadCell() == false)
                    {
                        // Segment had any cell is empty.
                        isNeedReassigne = true;
                    }
                    else
                    {
                        int horizontal = m_Layout.Index2Horizontal(newindex);
                        int vertical = m_Layout.Index2Vertical(newindex);

                        Vector2 position = m_OriginalPosition + new Vector2(horizontal * m_Menu.cellSize.x + m_Menu.padding.left, vertical * -m_Menu.cellSize.y + -m_Menu.padding.top); // 計算座標
                        // Page copies are offset by whole grids without padding: page 1 moves
                        // right by m_AllCellTotalSize.x, page -1 moves left by it, and positive
                        // vertical pages move down.
                        position += new Vector2(realPageH * m_AllCellTotalSize.x, -realPageV * m_AllCellTotalSize.y);

                        seat.RePosition(position);
                        seat.pageH = realPageH;
                        seat.pageV = realPageV;
                    }

                }
            }

            if (isNeedReassigne == false)
            {
                onAssigned();
                return;
            }

            for (int s = 0; s < m_AllSeats.Length; s++)
            {
                if (virtualIndexList.Contains(m_AllSeats[s].seatIndex) == false)
                {
                    // Was recycled ICell.
                    if (m_AllSeats[s].HadCell())
                    {
                        movingTempContainer.Enqueue(m_AllSeats[s].SeizeCell());
                    }
                }
            }

            // If no seat outside the window holds a cell, nothing is handed out and onAssigned
            // does not run.
            if (movingTempContainer.Count > 0)
            {
                AllocationCell(movingTempContainer, center_H, center_V, onAssigned);
            }
        }

        /// <summary>
        /// Hands queued cells to empty seats in the same center window, one column at a time,
        /// placing each at its page copy; the chosen seat gets the largest sibling index and focus
        /// when the menu is operating, and the other seats get QuickSetStatus. When the queue runs
        /// out it focuses (if operating) and calls onAssigned; if the window is used up first,
        /// FillUpCell continues one ring further out.
        /// </summary>
        void AllocationCell(Queue<ICell> elements, int center_H, int center_V, UnityAction onAssigned)
        {
            // With no cells to hand out (an empty list) there is nothing to place or focus.
            if (elements.Count <= 0)
            {
                return;
            }

            int centerPageH = m_Layout.Index2Horizontal(m_Choosed);
            centerPageH += (m_Layout.GetTotalHorizontalCount() * m_PageH);

            int centerPageV = m_Layout.Index2Vertical(m_Choosed);
            centerPageV += (m_Layout.GetTotalVerticalCount() * m_PageV);

            int for_H = center_H + m_MinHorizontalCount / 2;
            int for_V = center_V + m_MinVerticalCount / 2;

            for (int h = (center_H - m_MinHorizontalCount / 2); h <= for_H; h++)
            {
                for (int v = (center_V - m_MinVerticalCount / 2); v <= for_V; v++)
                {
                    int horizontalCount = m_Layout.GetTotalHorizontalCount();
                    int verticalCount = m_Layout.GetTotalVerticalCount();

                    if (m_IsLoop_H == false)
                    {
                        if (h < 0)
                        {
                            continue;
                        }
                        if (h > horizontalCount - 1)
                        {
                            continue;
                        }
                    }

                    if (m_IsLoop_V == false)
                    {
                        if (v < 0)
                        {
                            continue;
                        }
                        if (v > verticalCount - 1)
                        {
                            continue;
                        }
                    }

                    int newindex = m_Layout.HV2Index(h, v);

                    int realPageH = (h < 0 ? h + 1 : h) / horizontalCount;
                    if (h < 0)
                    {
                        realPageH--;
                    }

                    int realPageV = (v < 0 ? v + 1 : v) / verticalCount;
                    if (v < 0)
                    {
                        realPageV--;
                    }

                    newindex = m_Layout.CorrectIndexByPage(newindex, realPageH, realPageV);
                    if (newindex < 0 || newindex > m_AllSeats.Length - 1)
                    {
                        continue;
                    }

                    Seat_Rect_Scroll_Spawn seat = m_AllSeats[newindex];
                    if (seat.HadCell() == false)
                    { 
                        int tempVertical = m_Layout.Index2Vertical(newindex);
                        int tempHorizontal = m_Layout.Index2Horizontal(newindex);

                        Vector2 position = m_OriginalPosition + new Vector2(tempHorizontal * m_Menu.cellSize.x + m_Menu.padding.left, tempVertical * -m_Menu.cellSize.y + -m_Menu.padding.top); // 計算座標

                        position += new Vector2(realPageH * m_AllCellTotalSize.x, -realPageV * m_AllCellTotalSize.y);

                        seat.SetPosition(position);
                        seat.PutCell(elements.Dequeue());
                        seat.pageH = realPageH;
                        seat.pageV = realPageV;

                        if (seat.seatIndex == m_Choosed && m_Menu.operating == true)
                        {
                            seat.SetSiblingIndex(int.MaxValue);
                            seat.SetFocus(true);
                        }
                        else
                        {
                            seat.QuickSetStatus();
                        }
                    }

                    if (elements.Count <= 0)
                    {
                        if (m_Menu.operating == true)
                        {
                            SetFocus();
                        }

                        onAssigned();
                        return;
                    }
                }
            }

            FillUpCell(elements, center_H, center_V, 1, onAssigned);
        }

        /// <summary>
        /// Same placement as AllocationCell over a window widened by stepOffset on every side.
        /// While stepOffset is below the larger minimum count, the four corner blocks outside the
        /// base window on both axes are skipped, so the area grows as a cross first: with minimums
        /// of 3 and center (5,5), the base window is 4..6, step 1 covers 3..7 but skips (3,3).
        /// Leftover cells recurse with stepOffset + 1.
        /// </summary>
        void FillUpCell(Queue<ICell> elements, int center_H, int center_V, int stepOffset, UnityAction onAssigned)
        {
            int centerPageH = m_Layout.Index2Horizontal(m_Choosed);
            centerPageH += (m_Layout.GetTotalHorizontalCount() * m_PageH);

            int centerPageV = m_Layout.Index2Vertical(m_Choosed);
            centerPageV += (m_Layout.GetTotalVerticalCount() * m_PageV);

            int for_H = center_H + m_MinHorizontalCount / 2 + stepOffset;
            int for_V = center_V + m_MinVerticalCount / 2 + stepOffset;

            for (int h = (center_H - m_MinHorizontalCount / 2 - stepOffset); h <= for_H; h++)
            {
                for (int v = (center_V - m_MinVerticalCount / 2 - stepOffset); v <= for_V; v++)
                {
                    int horizontalCount = m_Layout.GetTotalHorizontalCount();
                    int verticalCount = m_Layout.GetTotalVerticalCount();

                    if (m_IsLoop_H == false)
                    {
                        if (h < 0)
                        {
                            continue;
                        }
                        if (h > horizontalCount - 1)
                        {
                            continue;
                        }
                    }

                    if (m_IsLoop_V == false)
                    {
                        if (v < 0)
                        {
                            continue;
                        }
                        if (v > verticalCount - 1)
                        {
                            continue;
                        }
                    }

                    // Fill up only.
                    if (stepOffset < Mathematic.Max(m_MinHorizontalCount, m_MinVerticalCount))
                    {
                        if (h < center_H - m_MinHorizontalCount / 2 && v < center_V - m_MinVerticalCount / 2)
                        {
                            continue;
                        }
                        if (h < center_H - m_MinHorizontalCount / 2 && v > center_V + m_MinVerticalCount / 2)
                        {
                            continue;
                        }
                        if (h > center_H + m_MinHorizontalCount / 2 && v < center_V - m_MinVerticalCount / 2)
                        {
                            continue;
                        }
                        if (h > center_H + m_MinHorizontalCount / 2 && v > center_V + m_MinVerticalCount / 2)
                        {
                            continue;
                        }
                    }

                    int newindex = m_Layout.HV2Index(h, v);

                    int realPageH = (h < 0 ? h + 1 : h) / horizontalCount;
                    if (h < 0)
                    {
                        realPageH--;
                    }

                    int realPageV = (v < 0 ? v + 1 : v) / verticalCount;
                    if (v < 0)
                    {
                        realPageV--;
                    }

                    newindex = m_Layout.CorrectIndexByPage(newindex, realPageH, realPageV);
                    if (newindex < 0 || newindex > m_AllSeats.Length - 1)
                    {
                        continue;
                    }

                    Seat_Rect_Scroll_Spawn seat = m_AllSeats[newindex];
                    if (seat.HadCell() == false)
                    {
                        int tempVertical = m_Layout.Index2Vertical(newindex);
                        int tempHorizontal = m_Layout.Index2Horizontal(newindex);

                        Vector2 position = m_OriginalPosition + new Vector2(tempHorizontal * m_Menu.cellSize.x + m_Menu.padding.left, tempVertical * -m_Menu.cellSize.y + -m_Menu.padding.top); // 計算座標

                        position += new Vector2(realPageH * m_AllCellTotalSize.x, -realPageV * m_AllCellTotalSize.y);

                        seat.SetPosition(position);
                        seat.PutCell(elements.Dequeue());
                        seat.pageH = realPageH;
                        seat.pageV = realPageV;

                        if (seat.seatIndex == m_Choosed && m_Menu.operating == true)
                        {
                            seat.SetSiblingIndex(int.MaxValue);
                            seat.SetFocus(true);
                        }
                        else
                        {
                            seat.QuickSetStatus();
                        }
                    }

                    if (elements.Count <= 0)
                    {
                        if (m_Menu.operating == true)
                        {
                            SetFocus();
                        }

                        onAssigned();
                        return;
                    }
                }
            }

            FillUpCell(elements, center_H, center_V, stepOffset + 1, onAssigned);
        }

        /// <summary>
        /// Drops only the seats; IsReassignCell does nothing until CreateAllCell builds them again.
        /// </summary>
        protected override void ClearAllCells()
        {
            m_AllSeats = null;
        }

        /// <summary>
        /// Ignores clicks while the menu is not operating, on an inactive cell, or in a click mode
        /// other than the one driving the menu.
        /// </summary>
        protected override void OnClickCell(int index, EasyKeyCode key, IClick.EClickMode mode, int parameter)
        {
            if (m_Menu.operating == false)
            {
                return;
            }

            if (IsCellActive(index) == false)
            {
                return;
            }

            // Check mode.
            if (GetSpecifiedDrivenMode() != mode)
            {
                return;
            }

            // The clicked seat may be a page copy, so the page counters take its page before the
            // bar is synced and focus moves.
            m_PageH = m_AllSeats[index].pageH;
            m_PageV = m_AllSeats[index].pageV;

            SyncBarValue();
            SetFocus(index);

            m_OnClick.Invoke(key, parameter);

            // Later wrap checks in CheckPage start from the clicked choice.
            m_PrevChoosed = m_Choosed;
        }

        /// <summary>
        /// The distance is the Manhattan distance in page-adjusted grid coordinates, so copies on
        /// other pages count as farther away. Nothing is done while the focus has no seat (an
        /// empty list, or a shorter one rebuilt while the menu is not operating).
        /// </summary>
        protected override void RecalculateFocusDistance(int focusIndex)
        {
            if (m_AllSeats == null || focusIndex < 0 || focusIndex >= m_AllSeats.Length)
            {
                return;
            }

            int centerPageH = m_Layout.Index2Horizontal(focusIndex);
            centerPageH += (m_Layout.GetTotalHorizontalCount() * m_AllSeats[focusIndex].pageH);
            int centerPageV = m_Layout.Index2Vertical(focusIndex);
            centerPageV += (m_Layout.GetTotalVerticalCount() * m_AllSeats[focusIndex].pageV);


            for (int index = 0; index < m_AllSeats.Length; index++)
            {
                int h = m_Layout.Index2Horizontal(m_AllSeats[index].seatIndex);
                h += (m_Layout.GetTotalHorizontalCount() * m_AllSeats[index].pageH);

                int v = m_Layout.Index2Vertical(m_AllSeats[index].seatIndex);
                v += (m_Layout.GetTotalVerticalCount() * m_AllSeats[index].pageV);

                // Example: 4 columns, focus at column 1 on page 0, another seat at column 2 on
                // page -1: h = 2 - 4 = -2, so the horizontal part is |1 - (-2)| = 3.
                int distance = Mathematic.Abs((centerPageH - h)) + Mathematic.Abs((centerPageV - v));

                m_AllSeats[index].SetFocusDistance(distance);
            }

        }
    }
}
