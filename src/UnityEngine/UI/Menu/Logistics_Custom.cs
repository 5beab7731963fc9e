/*
 * Drives a menu with free-form navigation, where each cell holds its own up, down, left and right
 * option indices. Moving focus asks the custom layout for the next index. Instantiate creates the
 * layout. Initialize wraps the menu's cells in seats, then starts at the first option if the menu
 * is operating and clears focus otherwise. ReorganizeForEditor resets every cell's four links.
 */
using UnityEngine.Events;

namespace UnityEngine.UI.Menu {
    public class Logistics_Custom : ILogistics {
        private CustomMenu m_Menu;
        private Layout_Custom m_Layout;
        private Seat_Custom[] m_AllSeats;

        public Logistics_Custom(CustomMenu menu) {
            m_Menu = menu;
        }

        protected override ISeat[] allSeats {
            get {
                return m_AllSeats;
            }
        }

        public override void Instantiate() {
            base.Instantiate();
            // The layout is built here, so Initialize and Collect, which call ResetQuickValue and
            // Initialize on it, must run after Instantiate.
            m_Layout = new Layout_Custom(m_Menu, this);
            m_Layout.Instantiate();
        }

        public override void Initialize() {
            base.Initialize();
            Collect(m_Menu.allCells, OnClickCell);
            if (seatTotalCount > 0) {
                if (m_Menu.operating) {
                    ResetToFirstOption(true);
                }
                else {
                    Defocus();
                }
            }
            m_Layout.Initialize();
        }

        private void Collect(ICell[] cells, UnityAction<int, EasyKeyCode, IClick.EClickMode, int> onClickSeat) {
            if (cells == null || cells.Length == 0) {
                return;
            }
            m_AllSeats = new Seat_Custom[cells.Length];
            m_Layout.ResetQuickValue();
            for (int i = 0; i < m_AllSeats.Length; i++) {
                cells[i].Instantiate();
                cells[i].Initialize();
                m_AllSeats[i] = new Seat_Custom();
                m_AllSeats[i].PutCell(cells[i]);
                m_AllSeats[i].SetIndex(i);
                m_AllSeats[i].AddListener(onClickSeat);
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

        public override EChangeResult ChangeOption(bool restart, EDirection direction) {
            // The layout moves m_Choosed in place through the ref argument, and focus follows
            // whatever index it leaves there.
            EChangeResult result = m_Layout.ChangeOption(ref m_Choosed, restart, direction);
            SetFocus(m_Choosed);
            return result;
        }

        public override int CheckNextOptionIndex(int index, EDirection dir) {
            // Asks the seat at index for its neighbour in dir, so index must be a valid seat
            // position.
            return m_AllSeats[index].CheckNextOptionIndex(dir);
        }

        protected override void ClearAllCells() {
            m_AllSeats = null;
        }

        protected override bool IsOperaing() {
            return m_Menu.operating;
        }

        protected override bool IsDisableFocus() {
            return m_Menu.isDisableFocus;
        }

        protected override IClick.EClickMode GetSpecifiedDrivenMode() {
            return m_Menu.clickMode;
        }

        public void ReorganizeForEditor(CustomMenu menu, SetCellsDelegate setCellsMethod) {
            ICell[] _cells = menu.GetComponentsInChildren<ICell>();
            if (setCellsMethod != null) {
                // 由于本系统允许運行期間動態更改指定的cells，所以这种改编针对editor模式内的应用。
                setCellsMethod(_cells);
            }
            for (int i = 0; i < _cells.Length; i++) {
                // Every direction starts as a link back to the same cell, until the indices are
                // edited by hand.
                _cells[i].upOptionIndex = i;
                _cells[i].downOptionIndex = i;
                _cells[i].rightOptionIndex = i;
                _cells[i].leftOptionIndex = i;
            }
        }
    }
}
