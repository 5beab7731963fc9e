/*
 * Base for menus: it holds the serialized cells, the click and option-change events, the operating
 * switch and the pool hooks used to get and recycle cells. Unity's Awake becomes Instantiate
 * followed by Initialize, OnEnable becomes OnSystemEnable, and Update becomes OnUpdate. Awake is
 * guarded so that subclasses can call it from public methods before Unity does. Input arrives
 * through the IOperator interface, which feeds OnClick and OnChangeOption; subclasses decide how
 * cells respond and raise the events. Cells are taken from the pool getter when one is set, and go
 * back to the pool recycler or are destroyed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.UI.Menu
{
    [DisallowMultipleComponent]
    public abstract class IMenu : IPage, IOperator
    {
        /// <summary>
        /// May be null on a fresh component; allCells and GetParentOfCellInstances treat that as
        /// empty.
        /// </summary>
        [SerializeField]
        private ICell[] m_AllCells;


        [SerializeField]
        [HideInInspector]
        protected OnClickEvent m_OnClickEvent = new OnClickEvent();
        [HideInInspector]
        [SerializeField]
        protected OnChangeEvent m_OnChangeOptionEvent = new OnChangeEvent();

        [SerializeField]
        [HideInInspector]
        private IClick.EClickMode m_ClickMode;

        /// <summary>
        /// Subclasses check this before handling clicks and option changes; it is true by default.
        /// </summary>
        [SerializeField]
        [HideInInspector]
        private bool m_Operaing = true;
        [HideInInspector]
        [SerializeField]
        private bool m_IsDisableFocus;

        
        /// <summary>
        /// Optional pool hooks set through SetObjectPoolMethod. Without a getter, GetCellInstance
        /// returns null; without a recycler, cells are destroyed.
        /// </summary>
        private GetCellDelegate m_GetCellMethod;
        private RecycleCellDelegate m_RecycleCellMethod;

        private Transform m_ParentOfCells;
        private bool m_Awaked;

        /// <summary>
        /// Skips the OnEnable that Unity sends right after Awake, so OnSystemEnable runs only when
        /// the object is enabled again later.
        /// </summary>
        private bool m_IsFirstEnable = true;
        /// <summary>
        /// Filled through IOperator.AddOperaSwitchListener and told whenever operating changes.
        /// </summary>
        private event UnityAction<bool> m_OnOperaSwitch;

        public ICell[] allCells
        {
            get
            {
                if (m_AllCells == null)
                    return new ICell[0];
                // Returns a copy, so callers cannot replace entries in the menu's own array; the
                // cell objects themselves are shared.
                ICell[] cells = new ICell[m_AllCells.Length];
                Array.Copy(m_AllCells, cells, m_AllCells.Length);
                return cells;
            }
        }

        public IClick.EClickMode clickMode
        {
            get { return m_ClickMode; }
            set { m_ClickMode = value; }
        }
        public bool isDisableFocus
        {
            get { return m_IsDisableFocus; }
            set { m_IsDisableFocus = value; }
        }
        
        public bool isFocused
        {
            get;
            protected set;
        }


        public override bool operating
        {
            get { return m_Operaing; }
            set
            {
                // Listeners are told before the field changes, so during the call operating still
                // reads the old value; OperaSwitch does the reverse.
                if (m_OnOperaSwitch != null)
                    m_OnOperaSwitch(value);
                m_Operaing = value;
            }
        }


        protected void Awake()
        {
            // Runs setup only once, so subclass methods can call this first and use the menu
            // before Unity awakes it.
            if (m_Awaked)
                return;
            m_Awaked = true;
            Instantiate();
            Initialize();
        }
        
        void OnEnable()
        {
            if (m_IsFirstEnable)
            {
                m_IsFirstEnable = false;
                return;
            }
            OnSystemEnable();
        }

        void Update()
        {
            OnUpdate();
        }

        protected virtual void Instantiate()
        {
            
        }
        protected virtual void Initialize()
        {

        }
        protected virtual void OnSystemEnable()
        {

        }

        protected virtual void OnUpdate()
        {

        }

        protected abstract void CreateAllCells<T>(List<T> contents) where T : IContent;
        public abstract void ClearCells();
        public abstract void SetCellContent<T>(int index, T content) where T : IContent;
        public abstract void SetCellsContent<T>(List<T> contents) where T : IContent;
        public abstract void ResetToFirstOption(bool isFocus);
        public abstract int SetFocus();
        public abstract int SetFocus(int index);
        public abstract void Defocus();
        public abstract bool IsCellOperable(int index);
        public abstract void SetCellDisplay(int index, bool isShowing);
        public abstract void SetCellEnable(int index, bool enable);
        public abstract int GetCurrentIndex();
        protected abstract void OnClick(EasyKeyCode key, int parameter);
        protected abstract EChangeResult OnChangeOption(EDirection dir, bool restart);

        /// <summary>
        /// Sets the field first and then tells listeners, so they read the new value.
        /// </summary>
        public void OperaSwitch(bool sw)
        {
            m_Operaing = sw;
            if (m_OnOperaSwitch != null)
                m_OnOperaSwitch(sw);
        }


        public void AddOnClickListener(UnityAction<int, EasyKeyCode, int> onClick)
        {
            m_OnClickEvent.AddListener(onClick);
        }
        public void AddOnChangeOptionListener(UnityAction<int, EDirection, EChangeResult> onChange)
        {
            m_OnChangeOptionEvent.AddListener(onChange);
        }

        public void RemoveOnClickListener(UnityAction<int, EasyKeyCode, int> onClick)
        {
            m_OnClickEvent.RemoveListener(onClick);
        }
        public void RemoveOnChangeOptionListener(UnityAction<int, EDirection, EChangeResult> onChange)
        {
            m_OnChangeOptionEvent.RemoveListener(onChange);
        }

        public void RemoveAllOnClickListener()
        {
            m_OnClickEvent.RemoveAllListeners();
        }

        public void RemoveAllOnChangeOptionListener()
        {
            m_OnChangeOptionEvent.RemoveAllListeners();
        }


        public Transform GetParentOfCells()
        {
            return m_ParentOfCells;
        }

        public void SetObjectPoolMethod(GetCellDelegate getCellMethod, RecycleCellDelegate recycleCellMethod)
        {
            m_GetCellMethod = getCellMethod;
            m_RecycleCellMethod = recycleCellMethod;
        }

        /// <summary>
        /// An optional parent replaces the stored one before the subclass builds cells.
        /// </summary>
        public void CreateCells<T>(List<T> contents, Transform parentOfCells = null) where T : IContent
        {
            if (parentOfCells != null)
                SetParentOfCells(parentOfCells);
            CreateAllCells(contents);
        }

        /// <summary>
        /// Returns to the first option and keeps the current focus state.
        /// </summary>
        public void ResetToFirstOption()
        {
            ResetToFirstOption(isFocused);
        }

        protected void SetCells(ICell[] cells)
        {
            // A null array is stored as an empty one.
            if (cells == null)
                m_AllCells = new ICell[0];
            else
                m_AllCells = cells;
        }
        protected bool GetParentOfCellInstances(ref Transform parent)
        {
            if (m_AllCells == null || m_AllCells.Length == 0)
            {
                parent = null;
                return false;
            }
            // The first cell's parent is taken as the parent of all cells.
            parent = m_AllCells[0].transform.parent;
            return true;
        }

        protected void DestroyAllCellInstances()
        {
            // Each non-null cell goes back to the pool or is destroyed, and then the list is
            // emptied.
            for (int i = 0; i < m_AllCells.Length; i++)
            {
                if (m_AllCells[i] != null)
                    RecycleCellInstance(m_AllCells[i]);
            }
            m_AllCells = new ICell[0];
        }
        protected ICell GetCellInstance(int count)
        {
            if (m_GetCellMethod != null)
            {
                return m_GetCellMethod(this, count);
            }
            return null;
        }
        protected void RecycleCellInstance(ICell cell)
        {
            if (cell == null)
                return;
 
            if (m_RecycleCellMethod != null)
            {
                // Detaches the cell before handing it to the pool, so it no longer sits under this
                // menu.
                cell.transform.SetParent(null);
                m_RecycleCellMethod(this, cell);
            }
            else
            {
                // Without a recycler, the cell's whole object is destroyed.
                Destroy(cell.gameObject);
            }
        }

        protected void SetParentOfCells(Transform parent)
        {
            m_ParentOfCells = parent;
        }

        void IOperator.Click(EasyKeyCode key)
        {
            // Clicks arriving through the operator interface always carry parameter 0.
            OnClick(key, 0);
        }
        void IOperator.ChangeOption(EDirection dir, bool restart)
        {
            // The returned result is discarded here.
            OnChangeOption(dir, restart);
        }
        void IOperator.AddOperaSwitchListener(UnityAction<bool> onSwitch)
        {
            m_OnOperaSwitch += onSwitch;
        }

        public delegate ICell GetCellDelegate(object sender, int count);
        public delegate void RecycleCellDelegate(object sender, ICell cell);

        [Serializable]
        protected class OnClickEvent : UnityEvent<int, EasyKeyCode, int> { };

        [Serializable]
        protected class OnChangeEvent : UnityEvent<int, EDirection, EChangeResult> { };
    }
}
