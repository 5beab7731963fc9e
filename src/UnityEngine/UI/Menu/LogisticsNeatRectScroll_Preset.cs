/*
 * Lays out a fixed set of authored cells as a scrolling grid. Each cell is anchored to the
 * content's top-left corner, centred in its grid slot and wrapped in a scroll seat, and the
 * content rect is sized to hold the whole grid. Initialize sets the order: collect and place
 * cells, count the elements in view, work out the content size and how far it can move, then
 * settle bar value, focus and seat status. Execute later shows only the seats in a window around
 * the centre row and column and hides the rest. ReorganizeForEditor repeats the same placement and
 * sizing in edit mode.
 */
using UnityEngine.Events;

namespace UnityEngine.UI.Menu {
    public class LogisticsNeatRectScroll_Preset : ILogisticsNeatRectScroll {
        private Seat_Rect_Scroll_Preset[] m_AllSeats;

        public LogisticsNeatRectScroll_Preset(RectMenu menu) : base(menu) { }

        protected override ISeat[] allSeats {
            get {
                return m_AllSeats;
            }
        }

        public override void Initialize() {
            base.Initialize();
            SyncBarValue();
            ResetScrollFactor(m_Menu.scrollDuration);
            // 设定content锚点。
            if (m_CellTable != null) {
                m_ShowRange = m_Menu.showRange;
                m_Menu.padding = m_Menu.padding;
                // With both anchors at the top-left corner, the content's sizeDelta equals its
                // real size, which CalculateRangeParameters relies on when it writes and reads it.
                m_CellTable.anchorMin = new Vector2(0, 1);
                m_CellTable.anchorMax = new Vector2(0, 1);
                // Unrestricted movement is swapped for Elastic, so the content springs back inside
                // the move range worked out from its size.
                if (m_Menu.scrollRect.movementType == ScrollRect.MovementType.Unrestricted) {
                    m_Menu.scrollRect.movementType = ScrollRect.MovementType.Elastic;
                }
            }
            Collect(m_Menu.allCells, OnClickCell);
            GetElementCount(m_Menu.showRange, m_Menu.cellSize);
            RecalculateFocusDistance(m_Choosed);
            // Range, drag state and seat status are set up only when seats exist. The focus
            // distance is computed again once the range is known.
            if (seatTotalCount > 0) {
                CalculateRangeParameters();
                CheckDragStatus();
                RecalculateFocusDistance(m_Choosed);
                FirstQuickSetStatus();
            }
            m_Layout.Initialize();
            if (m_Menu.operating) {
                SetFocus();
            }
        }

        private void FirstQuickSetStatus() {
            for (int i = 0; i < m_AllSeats.Length; i++) {
                m_AllSeats[i].QuickSetStatus();
            }
        }

        private void Collect(ICell[] cells, UnityAction<int, EasyKeyCode, IClick.EClickMode, int> onClickSeat) {
            if (cells == null || cells.Length == 0) {
                return;
            }
            m_AllSeats = new Seat_Rect_Scroll_Preset[cells.Length];
            m_Layout.ResetQuickValue();
            for (int i = 0; i < m_AllSeats.Length; i++) {
                cells[i].Instantiate();
                cells[i].Initialize();
                RectTransform _signalRect = cells[i].GetComponent<RectTransform>();
                _signalRect.anchorMin = new Vector2(0, 1);
                _signalRect.anchorMax = new Vector2(0, 1);
                _signalRect.pivot = new Vector2(0.5f, 0.5f);
                m_AllSeats[i] = new Seat_Rect_Scroll_Preset();
                int _horIndex = m_Layout.Index2Horizontal(i);
                int _verIndex = m_Layout.Index2Vertical(i);
                // Positions a cell by its centre, since its pivot is 0.5. For example, cellSize
                // (100,50), padding left 10, top 20, column 1, row 2 gives (50,-25) + (110,-120) =
                // (160,-145).
                cells[i].SetPosition(new Vector2(m_Menu.cellSize.x * 0.5f, -m_Menu.cellSize.y * 0.5f) + new Vector2(_horIndex * m_Menu.cellSize.x + m_Menu.padding.left, _verIndex * -m_Menu.cellSize.y + -m_Menu.padding.top));
                m_AllSeats[i].PutCell(cells[i]);
                m_AllSeats[i].SetIndex(i);
                m_AllSeats[i].AddListener(onClickSeat);
            }
        }

        private void CalculateRangeParameters() {
            if (seatTotalCount == 0) {
                return;
            }
            if (m_Menu.scrollRect == null) {
                return;
            }
            // Rows round up and columns cap at parallelCount. For example, 7 seats with
            // parallelCount 3 give 3 rows of 3 columns, and 2 seats give 1 row of 2 columns.
            int _verticalCount = seatTotalCount / m_Menu.parallelCount + (seatTotalCount % m_Menu.parallelCount > 0 ? 1 : 0);
            int _horizontalCount = seatTotalCount / m_Menu.parallelCount > 0 ? m_Menu.parallelCount : seatTotalCount;
            m_ContentTotalSize = m_Layout.GetContentTotalSize(m_Menu.cellSize, _horizontalCount, m_Menu.padding, _verticalCount);
            // 设定content范围。
            if (m_CellTable != null) {
                m_CellTable.sizeDelta = m_ContentTotalSize;
                // The move range is how far the content exceeds the visible area, clamped at 0.
                // For example, content 300 tall with showRange.y 200 scrolls 100, and content
                // shorter than the view scrolls 0.
                m_MoveRangeHorizontal = m_CellTable.sizeDelta.x - m_ShowRange.x;
                m_MoveRangeHorizontal = Mathematic.Max(m_MoveRangeHorizontal, 0f);
                m_MoveRangeVertical = m_CellTable.sizeDelta.y - m_ShowRange.y;
                m_MoveRangeVertical = Mathematic.Max(m_MoveRangeVertical, 0f);
            }
            SetScrollBarState();
            CorrectScrollBarValue(m_Choosed);
        }

        public override Transform FindParentOfCells(GetCellInstanceParentDelegate getCellInstanceParentMethod) {
            Transform _parent = null;
            // 检查editor中是否有持有直链模板内容物(预设组合时)。
            _parent = m_Menu.GetParentOfCells();
            if (_parent != null) {
                return _parent;
            }
            // 检查是否有持有原型生成内容物(spawn组合时)。
            if (getCellInstanceParentMethod != null) {
                if (getCellInstanceParentMethod(ref _parent)) {
                    return _parent;
                }
            }
            // 检查menu是否有持有scroll rect内容物。
            if (m_Menu.scrollRect != null) {
                return m_Menu.scrollRect.content;
            }
            // 非滚动表单模式没有持有scroll rect，返回Menu自身。
            return m_Menu.transform;
        }

        public override void Execute() {
            ResetActivity(GetCenterIndex_H(), GetCenterIndex_V());
        }

        private void ResetActivity(int h, int v) {
            // The window spans half the minimum count on each side of the centre. For example, v =
            // 5 with m_MinVerticalCount 4 shows rows 3 to 7.
            int _verMin = v - m_MinVerticalCount / 2;
            int _verMax = v + m_MinVerticalCount / 2;
            int _horMin = h - m_MinHorizontalCount / 2;
            int _horMax = h + m_MinHorizontalCount / 2;
            int _horCount = m_Layout.GetTotalHorizontalCount();
            int _verCount = m_Layout.GetTotalVerticalCount();
            for (int i = 0; i < _horCount; i++) {
                for (int j = 0; j < _verCount; j++) {
                    int _index = m_Layout.HV2Index(i, j);
                    // Grid slots past the last seat, such as the tail of a partly filled row, map
                    // to no seat and are skipped.
                    if ((_index < 0) || (_index > m_AllSeats.Length - 1)) {
                        continue;
                    }
                    if (i >= _horMin && i <= _horMax && j >= _verMin && j <= _verMax) {
                        // Seats inside the window are shown and all others are hidden.
                        m_AllSeats[_index].HideSwitch(false);
                    }
                    else {
                        m_AllSeats[_index].HideSwitch(true);
                    }
                }
            }
        }

        protected override void ClearAllCells() {
            m_AllSeats = null;
        }

        /*---------- Editor Method ----------*/
        #region Editor

        public override void ReorganizeForEditor(RectMenu menu, SetCellsDelegate setCellsMethod) {
            ICell[] _cells = menu.GetComponentsInChildren<ICell>();
            if (setCellsMethod != null) {
                // 由于本系统允许運行期間動態更改指定的cells，所以这种改编针对editor模式内的应用。
                setCellsMethod(_cells);
            }
            ILayoutNeatRect _layout = ILayoutNeatRect.GetNeatRect(menu, this);
            if (_layout == null) {
                return;
            }
            _layout.Instantiate();
            menu.padding = menu.padding;
            for (int i = 0; i < _cells.Length; i++) {
                RectTransform _signalRect = _cells[i].GetComponent<RectTransform>();
                int _horIndex = _layout.Index2Horizontal(i);
                int _verIndex = _layout.Index2Vertical(i);
                _signalRect.anchorMin = new Vector2(0, 1);
                _signalRect.anchorMax = new Vector2(0, 1);
                _signalRect.pivot = new Vector2(0.5f, 0.5f);
                // Same placement formula as Collect, written straight to anchoredPosition without
                // instantiating or initializing the cells.
                _signalRect.anchoredPosition = new Vector2(menu.cellSize.x * 0.5f, -menu.cellSize.y * 0.5f) + new Vector2(_horIndex * menu.cellSize.x + menu.padding.left, _verIndex * -menu.cellSize.y + -menu.padding.top);
            }
            // Same row and column counts as CalculateRangeParameters, here taken from the child
            // cell count.
            int _verticalCount = _cells.Length / menu.parallelCount + (_cells.Length % menu.parallelCount > 0 ? 1 : 0);
            int _horizontalCount = _cells.Length / menu.parallelCount > 0 ? menu.parallelCount : _cells.Length;
            Vector2 _contentSize = _layout.GetContentTotalSize(menu.cellSize, _horizontalCount, menu.padding, _verticalCount);
            menu.scrollRect.content.sizeDelta = _contentSize;
        }

        #endregion
    }
}
