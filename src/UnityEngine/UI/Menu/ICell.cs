/*
 * Root of a menu cell: Instantiate gathers the IClick, IFocus, IFocusPosition and IFocusDistance
 * components on the cell and its children, inactive ones included, along with the cell's
 * RectTransform, and later calls fan out to them. Instantiate has to run before the rest, then
 * Initialize, then OnUpdate each frame alongside the status, position, distance and click-callback
 * calls. Initialize, OnUpdate and SetOnClickCallback tolerate a cell that was never instantiated.
 * SetStatus, QuickSetStatus, SetFocusDistance and Recover then throw on the null arrays. The four
 * option indices are only stored here.
 */
using UnityEngine.Events;

namespace UnityEngine.UI.Menu
{
    /// <summary>
    /// 单元基类
    /// </summary>
    public abstract class ICell : IClick
    {
        /// <summary>
        /// Neighbour option indices for the up, down, right and left directions, serialized but
        /// hidden from the Inspector; nothing in this class reads them.
        /// </summary>
        [SerializeField, HideInInspector]
        private int m_UpOptionIndex;
        [SerializeField, HideInInspector]
        private int m_DownOptionIndex;
        [HideInInspector, SerializeField]
        private int m_RightOptionIndex;
        [HideInInspector, SerializeField]
        private int m_LeftOptionIndex;

        private RectTransform m_RT;
        private IClick[] m_AllClicks;
        private IFocus[] m_AllFocus;
        private IFocusDistance[] m_AllDistance;
        private IFocusPosition[] m_AllPositions;

        /// <summary>
        /// 上一个选项的索引
        /// </summary>
        public int upOptionIndex
        {
            get { return m_UpOptionIndex; }
            set { m_UpOptionIndex = value; }
        }
        /// <summary>
        /// 下一个选项的索引
        /// </summary>
        public int downOptionIndex
        {
            get { return m_DownOptionIndex; }
            set { m_DownOptionIndex = value; }
        }
        /// <summary>
        /// 右一个选项的索引
        /// </summary>
        public int rightOptionIndex
        {
            get { return m_RightOptionIndex; }
            set { m_RightOptionIndex = value; }
        }
        /// <summary>
        /// 左一个选项的索引
        /// </summary>
        public int leftOptionIndex
        {
            get { return m_LeftOptionIndex; }
            set { m_LeftOptionIndex = value; }
        }

        /// <summary>
        /// 在Cell创建时初始化
        /// </summary>
        public void Instantiate()
        {
            // The cell itself derives from IClick, so this array includes the cell along with any
            // SubCell or other clickable children.
            m_AllClicks = this.GetComponentsInChildren<IClick>(true);
            m_AllFocus = this.GetComponentsInChildren<IFocus>(true);
            // IFocus components are instantiated here, at cell creation; their Initialize waits
            // for the cell's own Initialize.
            for (int i = 0; i < m_AllFocus.Length; i++)
            {
                m_AllFocus[i].Instantiate();
            }
            m_AllPositions = this.GetComponentsInChildren<IFocusPosition>(true);
            m_AllDistance = this.GetComponentsInChildren<IFocusDistance>(true);
            m_RT = this.GetComponent<RectTransform>();
        }
        /// <summary>
        /// 在Cell启动时初始化
        /// </summary>
        public void Initialize()
        {
            if (m_AllFocus != null)
            {
                for (int i = 0; i < m_AllFocus.Length; i++)
                {
                    m_AllFocus[i].Initialize();
                }
            }
        }
        /// <summary>
        /// Cell更新
        /// </summary>
        public void OnUpdate()
        {
            if (m_AllFocus != null)
            {
                for (int i = 0; i < m_AllFocus.Length; i++)
                {
                    m_AllFocus[i].OnUpdate();
                }
            }
        }
        /// <summary>
        /// 设置事件回调
        /// </summary>
        public void SetOnClickCallback(UnityAction<EasyKeyCode, EClickMode, int> onClick)
        {
            if (m_AllClicks != null)
            {
                for (int i = 0; i < m_AllClicks.Length; i++)
                {
                    // Every click source gets the same callback, replacing any earlier one, so all
                    // clicks inside the cell report through one handler, each with its own mode
                    // and parameter.
                    m_AllClicks[i].SetClickCallback(onClick);
                }
            }
        }
        /// <summary>
        /// 设置Cell的位置
        /// </summary>
        /// <param name="position"></param>
        public void SetPosition(Vector2 position)
        {
            if (m_RT != null)
            {
                // After moving, position-based children are told to re-base on the new spot; if
                // the cell has no RectTransform, neither step happens.
                m_RT.anchoredPosition = position;
                ResetPosition();
            }
        }
        /// <summary>
        /// 重置位置
        /// </summary>
        private void ResetPosition()
        {
            for (int i = 0; i < m_AllPositions.Length; i++)
            {
                m_AllPositions[i].ResetPosition();
            }
        }
        /// <summary>
        /// 设置激活状态
        /// </summary>
        public void SetAcvive(bool active)
        {
            this.gameObject.SetActive(active);
        }
        /// <summary>
        /// 设置Cell的状态
        /// </summary>
        public void SetStatus(bool isEnable, bool isFocus)
        {
            for (int i = 0; i < m_AllFocus.Length; i++)
            {
                // Entries that compare equal to null, as destroyed components do in Unity, are
                // skipped here and in Recover.
                if (m_AllFocus[i] != null)
                {
                    m_AllFocus[i].SetStatus(isEnable, isFocus);
                }
            }
        }
        /// <summary>
        /// 快速设置Cell的状态
        /// </summary>
        public void QuickSetStatus(bool enable, bool isFocus)
        {
            for (int i = 0; i < m_AllFocus.Length; i++)
            {
                // Passes through to IFocus.QuickSetStatus, which lets each animation jump to its
                // end state instead of tweening.
                m_AllFocus[i].QuickSetStatus(enable, isFocus);
            }
        }
        /// <summary>
        /// 设置兄弟Cell排序索引
        /// </summary>
        public void SetSiblingIndex(int index)
        {
            if (m_RT != null)
            {
                // Sibling order sets draw order under the same parent in Unity UI: a higher index
                // is drawn later, on top.
                m_RT.SetSiblingIndex(index);
            }
        }
        /// <summary>
        /// 设置焦点距离
        /// </summary>
        public void SetFocusDistance(int distance)
        {
            for (int i = 0; i < m_AllDistance.Length; i++)
            {
                // The distance goes to every IFocusDistance child; a gradient tween restarts its
                // progress on each call.
                m_AllDistance[i].SetFocusDistance(distance);
            }
        }
        /// <summary>
        /// 恢复状态
        /// </summary>
        public void Recover()
        {
            for (int i = 0; i < m_AllFocus.Length; i++)
            {
                if (m_AllFocus[i] != null)
                {
                    m_AllFocus[i].Recover();
                }
            }
        }

        /// <summary>
        /// 设置单元数据
        /// </summary> 
        public abstract void SetContent<T>(T content) where T : IContent;
    }
}
