/*
 * Adapts the abstract menu to a set of cells arranged by hand, and hands almost every operation to
 * a Logistics_Custom helper. Instantiate builds the helper and takes the cell parent from the
 * existing cells. Initialize then routes the helper's clicks into OnClick. Public calls run Awake
 * first, which sets up only once, so m_Logi exists even when they come before Unity's own Awake.
 * Clicks and option changes reach listeners only while the menu is operating.
 */
using UnityEngine;
using UnityEngine.UI.Menu;

namespace UnityEngine.UI.Menu
{
    [AddComponentMenu("UI/iMenu/Menu/Custom")]
    public class CustomMenu : IMenu
    {
        /// <summary>
        /// Created in Instantiate and null until the first Awake, which is why ClearCells and
        /// IsCellOperable test it.
        /// </summary>
        private Logistics_Custom m_Logi;

        protected override void Instantiate()
        {
            base.Instantiate();
            m_Logi = new Logistics_Custom(this);
            m_Logi.Instantiate();
            // Passes IMenu.GetParentOfCellInstances as a method; it yields the parent of the first
            // serialized cell, or false when there are no cells.
            SetParentOfCells(m_Logi.FindParentOfCells(GetParentOfCellInstances));
        }
        protected override void Initialize()
        {
            base.Initialize();
            m_Logi.Initialize();
            // Clicks from the helper come back through OnClick, which raises m_OnClickEvent with
            // the chosen index.
            m_Logi.AddOnClickListener(OnClick);
        }
        protected override void OnSystemEnable()
        {
            base.OnSystemEnable();
            m_Logi.OnSystemEnable();
        }
        protected override void OnUpdate()
        {
            base.OnUpdate();
            m_Logi.OnUpdate();
        }
        /// <summary>
        /// Left empty, so CreateCells on this menu only sets the parent of cells when one is given.
        /// </summary>
        protected override void CreateAllCells<T>(System.Collections.Generic.List<T> contents)
        {
            
        }
        public override void ClearCells()
        {
            // Every serialized cell is recycled or destroyed first; the helper is cleared only if
            // Awake has already run.
            DestroyAllCellInstances();
            if (m_Logi != null)
                m_Logi.ClearCells();
        }
        public override void SetCellContent<T>(int index, T content)
        {
            Awake();
            m_Logi.SetCellContent(index, content);
        }
        public override void SetCellsContent<T>(System.Collections.Generic.List<T> contents)
        {
            Awake();
            m_Logi.SetCellsContent(contents);
        }
        public override void ResetToFirstOption(bool isFocus)
        {
            Awake();
            m_Logi.ResetToFirstOption(isFocus);
        }
        public override int SetFocus()
        {
            Awake();
            isFocused = true;
            // Returns whatever index the helper reports after focusing.
            return m_Logi.SetFocus();
        }
        public override int SetFocus(int index)
        {
            Awake();
            isFocused = true;
            return m_Logi.SetFocus(index);
        }
        public override void Defocus()
        {
            Awake();
            isFocused = false;
            m_Logi.Defocus();
        }
        public override bool IsCellOperable(int index)
        {
            // Before Awake there is no helper, so every index counts as not operable.
            if (m_Logi != null)
                return m_Logi.IsCellActive(index);
            else
                return false;
        }
        public override void SetCellDisplay(int index, bool isShowing)
        {
            Awake();
            m_Logi.SetCellDisplay(index, isShowing);
        }
        public override void SetCellEnable(int index, bool enable)
        {
            Awake();
            m_Logi.SetCellEnable(index, enable);
        }
        public override int GetCurrentIndex()
        {
            return m_Logi.choosed;
        }
        protected override void OnClick(EasyKeyCode key, int parameter)
        {
            // While operating is off, clicks are dropped and no listener hears them.
            if (operating)
                m_OnClickEvent.Invoke(m_Logi.choosed, key, parameter);
        }
        protected override EChangeResult OnChangeOption(EDirection direction, bool restart)
        {
            // When not operating, the helper does not move, no change event is raised, and Normal
            // is returned.
            if (operating)
            {
                EChangeResult result = m_Logi.ChangeOption(restart, direction);
                // Listeners get the index after the move, read back through GetCurrentIndex.
                m_OnChangeOptionEvent.Invoke(GetCurrentIndex(), direction, result);
                return result;
            }

            else
                return EChangeResult.Normal;
        }

        /// <summary>
        /// Editor menu action: a throwaway helper rebuilds the cell list and passes it to SetCells,
        /// leaving m_Logi untouched.
        /// </summary>
        [ContextMenu("Collect All Cells")]
        void ResetPosition()
        {
            Logistics_Custom logi = new Logistics_Custom(this);
            logi.ReorganizeForEditor(this, SetCells);
        }
    }
}
