/*
 * Handles a non-scrolling grid menu built from cells already under the menu. Instantiate builds
 * the grid layout. Initialize wraps each cell in a seat, optionally repositioning the cells first,
 * and sets focus while the menu is operating. With repositionOnAwake set, the anchor's standard
 * position fixes the first cell's spot inside its parent and every cell is offset from that spot
 * by its column and row; otherwise cells keep their authored positions. ReorganizeForEditor
 * applies the same placement in edit mode.
 */
using UnityEngine.Events;

namespace UnityEngine.UI.Menu {
    public class LogisticsNeatRect_Preset : ILogisticsNeatRect {
        private Seat[] m_AllSeats;

        public LogisticsNeatRect_Preset(RectMenu menu) : base(menu) {

        }

        protected override ISeat[] allSeats {
            get {
                return m_AllSeats;
            }
        }

        public override void Instantiate() {
            base.Instantiate();
            // m_Layout is created here, so Initialize and Collect, which call into it, must run
            // after Instantiate.
            m_Layout = ILayoutNeatRect.GetNeatRect(m_Menu, this);
            m_Layout.Instantiate();
        }

        public override void Initialize() {
            base.Initialize();
            Collect(m_Menu.allCells, OnClickCell);
            // Focus distance and focus are set only when Collect produced seats.
            if (seatTotalCount > 0) {
                RecalculateFocusDistance(m_Choosed);
                if (m_Menu.operating) {
                    SetFocus();
                }

            }
            m_Layout.Initialize();
        }

        private void Collect(ICell[] cells, UnityAction<int, EasyKeyCode, IClick.EClickMode, int> onClickSeat) {
            if (cells == null|| cells.Length == 0) {
                return;
            }
            
            if (m_Menu.repositionOnAwake) {
                m_AllSeats = new Seat[cells.Length];
                m_Layout.ResetQuickValue();

                // 调整第一个，之后的cell就能依序排列。
                // 先取得菜单基准位置。
                IAnchor _anchor = IAnchor.GetAnchor(m_Menu.cellAnchor);
                // 当panel插针时，失败就提早结束。
                if (_anchor == null) {
                    return;
                }
                // The inset maths below treats this position as an offset from the parent's
                // centre, with x to the right and y upward.
                Vector2 _pos = _anchor.GetStandardPosition(m_Layout, cells.Length, m_Menu.parallelCount, m_Menu.cellSize);
                RectTransform _tableRect = cells[0].transform.parent.GetComponent<RectTransform>();
                RectTransform _signalRect = cells[0].GetComponent<RectTransform>();
                _signalRect.anchorMin = new Vector2(0, 1);
                _signalRect.anchorMax = new Vector2(0, 1);
                Vector2 _setsize = _signalRect.sizeDelta;
                // Turns the centre offset into a left inset. For example, parent width 400, _pos.x
                // -100, cell width 80 gives 200 - 100 - 40 = 60, so the cell spans 60 to 140 with
                // its centre at 100.
                _signalRect.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, _tableRect.rect.width * 0.5f + _pos.x - m_Menu.cellSize.x * 0.5f, m_Menu.cellSize.x);
                _signalRect.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, _tableRect.rect.height * 0.5f - _pos.y - m_Menu.cellSize.y * 0.5f, m_Menu.cellSize.y);
                // The inset calls also resize the rect, so the authored size is put back and only
                // the position is kept.
                _signalRect.sizeDelta = _setsize;
                // From here _pos is in the top-left anchored space, which the loop's column and
                // row offsets add to.
                _pos = _signalRect.anchoredPosition;
                // 以第一个cell的位置做基准，调整之后的所有cells。
                for (int i = 0; i < m_AllSeats.Length; i++) {
                    cells[i].Instantiate();
                    cells[i].Initialize();
                    _signalRect = cells[i].GetComponent<RectTransform>();
                    _signalRect.anchorMin = new Vector2(0, 1);
                    _signalRect.anchorMax = new Vector2(0, 1);
                    int _horIndex = m_Layout.Index2Horizontal(i);
                    int _verIndex = m_Layout.Index2Vertical(i);
                    // Columns step right and rows step down by one cell size. For example,
                    // cellSize (80,40), column 2, row 1 gives _pos + (160,-40).
                    cells[i].SetPosition(_pos + new Vector2(_horIndex * m_Menu.cellSize.x, _verIndex * -m_Menu.cellSize.y));
                    m_AllSeats[i] = new Seat();
                    m_AllSeats[i].PutCell(cells[i]);
                    m_AllSeats[i].SetIndex(i);
                    m_AllSeats[i].AddListener(onClickSeat);
                }
            }
            else {
                // Without repositioning, cells stay where they were authored and only get seats.
                m_AllSeats = new Seat[cells.Length];
                m_Layout.ResetQuickValue();
                for (int i = 0; i < m_AllSeats.Length; i++) {
                    cells[i].Instantiate();
                    cells[i].Initialize();
                    m_AllSeats[i] = new Seat();
                    m_AllSeats[i].PutCell(cells[i]);
                    m_AllSeats[i].SetIndex(i);
                    m_AllSeats[i].AddListener(onClickSeat);
                }
            }
        }

        public override Transform FindParentOfCells(GetCellInstanceParentDelegate getCellInstanceParentMethod) {
            Transform _parent = null;
            _parent = m_Menu.GetParentOfCells();
            if (_parent != null) {
                return _parent;
            }
            if (getCellInstanceParentMethod != null) {
                if (getCellInstanceParentMethod(ref _parent)) {
                    return _parent;
                }
            }
            return m_Menu.transform;
        }

        protected override void ClearAllCells() {
            m_AllSeats = null;
        }

        /*---------- Editor Method ----------*/

        #region Editor

        public override void ReorganizeForEditor(RectMenu menu, SetCellsDelegate setCellsMethod) {
            ICell[] _cells = menu.GetComponentsInChildren<ICell>();
            if (setCellsMethod != null) {
                setCellsMethod(_cells);
            }
            if (_cells.Length == 0) {
                return;
            }
            ILayoutNeatRect _layout = ILayoutNeatRect.GetNeatRect(menu, this);
            if (_layout == null) {
                return;
            }
            IAnchor _anchor = IAnchor.GetAnchor(menu.cellAnchor);
            if (_anchor == null) {
                return;
            }
            _layout.Instantiate();
            // Here the layout is initialized before the anchor is asked for a position. At run
            // time Initialize calls m_Layout.Initialize only after Collect.
            _layout.Initialize();
            Vector2 _pos = _anchor.GetStandardPosition(_layout, _cells.Length, menu.parallelCount, menu.cellSize);
            RectTransform _tableRect = _cells[0].transform.parent.GetComponent<RectTransform>();
            RectTransform _signalRect = _cells[0].GetComponent<RectTransform>();
            _signalRect.anchorMin = new Vector2(0, 1);
            _signalRect.anchorMax = new Vector2(0, 1);
            Vector2 _setsize = _signalRect.sizeDelta;
            _signalRect.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, _tableRect.rect.width * 0.5f + _pos.x - menu.cellSize.x * 0.5f, menu.cellSize.x);
            _signalRect.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, _tableRect.rect.height * 0.5f - _pos.y - menu.cellSize.y * 0.5f, menu.cellSize.y);
            _signalRect.sizeDelta = _setsize;
            _pos = _signalRect.anchoredPosition;
            // Starts at 1 because cell 0 was placed by the inset calls above, and its position is
            // the base for the rest.
            for (int i = 1; i < _cells.Length; i++) {
                _signalRect = _cells[i].GetComponent<RectTransform>();
                int _horIndex = _layout.Index2Horizontal(i);
                int _verIndex = _layout.Index2Vertical(i);
                _signalRect.anchorMin = new Vector2(0, 1);
                _signalRect.anchorMax = new Vector2(0, 1);
                _signalRect.anchoredPosition = _pos + new Vector2(_horIndex * menu.cellSize.x, _verIndex * -menu.cellSize.y);
            }
        }

        #endregion

    }
}
