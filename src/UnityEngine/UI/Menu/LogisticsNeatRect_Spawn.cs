/*
 * Builds a grid menu from a list of content items at run time. CreateAllCell reuses the menu's
 * current cells first, makes new instances only when the list is longer, and recycles cells left
 * over when it is shorter. Each cell is placed from the anchor's standard position plus its column
 * and row offset, reparented, set up and activated. Each cell is then wrapped in a seat bound to
 * the matching content item. Focus is recomputed once the seats exist, and set only while the menu
 * is operating.
 */
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI.Menu {
    public class LogisticsNeatRect_Spawn : ILogisticsNeatRect {
        private Seat[] m_AllSeats;

        public LogisticsNeatRect_Spawn(RectMenu menu) : base(menu) {
        }

        protected override ISeat[] allSeats {
            get {
                return m_AllSeats;
            }
        }

        public override void Instantiate() {
            base.Instantiate();
            // m_Layout is created here, so Initialize and CreateAllCell, which use it, must come
            // after Instantiate.
            m_Layout = ILayoutNeatRect.GetNeatRect(m_Menu, this);
            m_Layout.Instantiate();
        }

        public override void Initialize() {
            base.Initialize();
            m_Layout.Initialize();
        }

        protected override ICell[] CreateAllCell<T>(List<T> contents) {
            // A null list returns before anything is cleared, so the old seats and cells stay.
            if (contents == null) {
                return null;
            }
            ICell[] _cells = m_Menu.allCells;
            m_AllSeats = null;
            // 建立cell实体。
            System.Collections.Generic.Queue<ICell> _reserve = new System.Collections.Generic.Queue<ICell>(_cells);
            ICell[] _cs = CreateCells(contents.Count, _reserve);
            // Old cells left over for a shorter list go back to the pool, or are destroyed.
            while (_reserve.Count > 0) {
                RecycleCellInstance(_reserve.Dequeue());
            }
            // 放置内容物。
            CreateSeat(contents, _cs, OnClickCell);
            RecalculateFocusDistance(m_Choosed);
            if (m_Menu.operating) {
                SetFocus();
            }
            return _cs;
        }

        /// <summary>
        /// Without an anchor no cell is made and every entry stays null, and the result can end
        /// with null entries when an instance cannot be made or has no RectTransform; seats take
        /// such entries as having no cell.
        /// </summary>
        private ICell[] CreateCells(int count, System.Collections.Generic.Queue<ICell> reserve) {
            ICell[] _cells = new ICell[count];
            Transform _parent = m_Menu.GetParentOfCells();
            // 调整第一个，之后的cell就能依序排列。
            // 先取得菜单基准位置。
            IAnchor _anchor = IAnchor.GetAnchor(m_Menu.cellAnchor);
            // 当panel插针时，失败就提早结束。
            if (_anchor == null) {
                return _cells;
            }
            Vector2 _pos = _anchor.GetStandardPosition(m_Layout, count, m_Menu.parallelCount, m_Menu.cellSize);
            // Insets are measured against the cells' parent rect, the same transform each cell is
            // reparented to below.
            RectTransform _tableRect = _parent.GetComponent<RectTransform>();
            for (int i = 0; i < count; i++) {
                if (reserve.Count > 0) {
                    _cells[i] = reserve.Dequeue();
                }
                else {
                    _cells[i] = GetCellInstance(i + 1);
                }
                if (_cells[i] == null) {
                    return _cells;
                }
                RectTransform _signalRect = _cells[i].GetComponent<RectTransform>();
                if (_signalRect == null) {
                    break;
                }
                _signalRect.anchorMin = new Vector2(0, 1);
                _signalRect.anchorMax = new Vector2(0, 1);
                _signalRect.pivot = new Vector2(0.5f, 0.5f);
                Vector2 _set = _signalRect.sizeDelta;
                // Places the cell so its centre sits at _pos relative to the parent's centre. The
                // next two lines restore its own size.
                _signalRect.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, _tableRect.rect.width * 0.5f + _pos.x - m_Menu.cellSize.x * 0.5f, m_Menu.cellSize.x);
                _signalRect.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, _tableRect.rect.height * 0.5f - _pos.y - m_Menu.cellSize.y * 0.5f, m_Menu.cellSize.y);
                _signalRect.sizeDelta = _set;
                // 记住调整后的座标，提供给后续内容物创建。
                Vector2 _signalPos = _signalRect.anchoredPosition;
                _cells[i].name = "Cell_" + i;
                // Passing false keeps the local anchored values just set, now taken relative to
                // the new parent.
                _cells[i].transform.SetParent(_parent, false);
                _cells[i].transform.localScale = Vector3.one;
                _cells[i].Instantiate();
                _cells[i].Initialize();
                int _horIndex = m_Layout.Index2Horizontal(i);
                int _verIndex = m_Layout.Index2Vertical(i);
                // Every cell is first put at the base spot, then offset by its own column and row,
                // so no cell's position depends on an earlier one.
                _cells[i].SetPosition(_signalPos + new Vector2(_horIndex * m_Menu.cellSize.x, _verIndex * -m_Menu.cellSize.y));
                // Activation comes last, after the cell is placed and set up.
                _cells[i].gameObject.SetActive(true);
            }
            return _cells;
        }

        private void CreateSeat<T>(List<T> contents, ICell[] cells, UnityAction<int, EasyKeyCode, IClick.EClickMode, int> onClickSeat) where T : IContent {
            // One seat per content item. The cells array has the same length, since CreateCells
            // sizes it from contents.Count.
            m_AllSeats = new Seat[contents.Count];
            m_Layout.ResetQuickValue();
            for (int i = 0; i < contents.Count; i++) {
                m_AllSeats[i] = new Seat();
                m_AllSeats[i].PutCell(cells[i]);
                m_AllSeats[i].SetIndex(i);
                m_AllSeats[i].AddListener(onClickSeat);
                // Binds the content item to the seat at the same index, so seat i shows
                // contents[i].
                m_AllSeats[i].SetCellContent(contents[i]);
            }
        }

        public override Transform FindParentOfCells(GetCellInstanceParentDelegate getCellInstanceParentMethod) {
            if (m_Menu.GetParentOfCells() != null) {
                return m_Menu.GetParentOfCells();
            }
            else if (m_Menu.cellOriginal != null && m_Menu.cellOriginal.transform.parent != null) {
                // La celda original se oculta para que la plantilla no se vea entre las celdas
                // creadas; una plantilla sin padre (un prefab) deja las celdas bajo el menú.
                m_Menu.cellOriginal.SetAcvive(false);
                return m_Menu.cellOriginal.transform.parent;
            }
            else {
                return m_Menu.transform;
            }
        }

        protected override void ClearAllCells() {
            m_AllSeats = null;
        }
    }
}
