/*
 * Lays out a menu's cells as a grid and forwards nearly all work to a logistics object chosen by
 * whether the menu scrolls and by its menu mode. Instantiate builds that object and hands it the
 * cell parent. Initialize first sanitises the serialized layout values, wires the optional
 * ScrollMenuRect, and then initialises the logistics object and subscribes to its click and drag
 * callbacks. Content, focus and display calls run Awake before using m_Logi, which is assigned
 * only in Instantiate. Click and option-change events are raised only while the menu is operating.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine.UI.Menu
{
	/// <summary>
	///  iMenu。使用矩陣邏輯的菜單組件。
	/// </summary>
	[AddComponentMenu("UI/iMenu/Menu/Rect")]
	public class RectMenu : IMenuNeat
	{
		//*********
		// ENUM
		//*********
		public enum EScrollBarDisplay
		{
			OnlyNeed, //, 只要必備時顯示
			AlwaysShow, //, 一直都顯示
			AlwaysHide, //, 一直都隱藏
		}

		/// <summary>
        /// 格子錨點與父物件位置關係。
        /// 例如父物件的位置在左，則格子的對齊位置則為左。
        /// </summary>
        public enum ECellAnchor
		{
			UpperLeft,
			UpperCenter,
			UpperRight,
			MiddleLeft,
			MiddleCenter,
			MiddleRight,
			LowerLeft,
			LowerCenter,
			LowerRight,
		}


		//*********
		// SERIAL FIELD
		//*********
		[SerializeField, HideInInspector]
		private ScrollMenuRect m_ScrollRect; //, 滾軸矩形
		[SerializeField, HideInInspector]
		private EScrollBarDisplay m_ScrollBarDisplay; //, 水平的垂直的滾軸顯示模式
		[HideInInspector, SerializeField]
		private ECellAnchor m_CellAnchor = ECellAnchor.UpperCenter; //, 格子錨點
        [SerializeField, HideInInspector]
		private bool m_RepositionOnAwake = true; //, 甦醒時，是否重新定位

		[HideInInspector, SerializeField]
		private bool m_IsScroll; //, 是否為滾軸菜單
		[SerializeField, HideInInspector]
		private bool m_IsLoop_H; //, 是否水平循環
		[SerializeField, HideInInspector]
		private bool m_IsLoop_V; //, 是否垂直循環
		[SerializeField, HideInInspector]
		private bool m_FocusOnDrag; //, 焦點是否跟著拖曳移動
		/// <summary>
		/// Forced to at least 1 by ResetValue and ResetPosition, whatever value was serialized.
		/// </summary>
		[HideInInspector, Range (1f, 10000f), SerializeField]
		private int m_ParallelCount = 1; //, 單軸上的格子個數

		[SerializeField, HideInInspector]
		private int m_PaddingTop; //, 上邊界格子位置（相對格子的位置）
		[SerializeField, HideInInspector]
		private int m_PaddingBottom; //, 下邊界格子位置（相對格子的位置）
		[SerializeField, HideInInspector]
		private int m_PaddingRight; //, 右邊界格子位置（相對格子的位置）
		[SerializeField, HideInInspector]
		private int m_PaddingLeft; //, 左邊界格子位置（相對格子的位置）
		[SerializeField, HideInInspector]
		private int m_EdgeDistenceTop; //, 上邊內推距離
		[SerializeField, HideInInspector]
		private int m_EdgeDistenceBottom; //, 下邊內推距離
		[SerializeField, HideInInspector]
		private int m_EdgeDistenceRight; //, 右邊內推距離
		[SerializeField, HideInInspector]
		private int m_EdgeDistenceLeft; //, 左邊內推距離
		/// <summary>
		/// Initialize also makes this the scroll rect's drag threshold, and ResetValue clamps it
		/// against the visible size when it checks the edge distances.
		/// </summary>
		[SerializeField]
		private Vector2 m_CellSize = new Vector2 (160f, 30f); //, 格子的尺寸（相對格子的位置）


		//*********
		// PRIVATE FIELD
		//*********
		private RectOffset m_Padding = new RectOffset(); //, 邊界格子位置（相對格子的位置）
		/// <summary>
		/// Like m_Padding, this one instance is overwritten and returned by its getter on every
		/// read, so a caller holding the result sees it change on the next get.
		/// </summary>
		private RectOffset m_EdgeDistence = new RectOffset(); //, 邊緣內嵌距離
		private ILogisticsNeatRect m_Logi; //, 使用的菜單邏輯
		public ScrollMenuRect scrollRect
		{
			get{ return m_ScrollRect; }
			set{ m_ScrollRect = value; }
		}
		/// <summary>
		///  滾動條顯示模式。
		/// </summary>
		public EScrollBarDisplay scrollBarDisplay
		{
			get{ return m_ScrollBarDisplay; }
			set{ m_ScrollBarDisplay = value; }
		}
        /// <summary>
        /// 格子錨點。
        /// </summary>
        /// <value>The cell anchor.</value>
        public ECellAnchor cellAnchor
        {
            get{ return m_CellAnchor; }
            set{ m_CellAnchor = value; }
        }
		/// <summary>
		/// 是否為滾軸菜單。
		/// </summary>
		/// <value><c>true</c> if is scroll; otherwise, <c>false</c>.</value>
		public bool isScroll
		{
			get{ return m_IsScroll; }
			set{ m_IsScroll = value; }
		}
        /// <summary>
        /// 水平方向是否循環。
        /// </summary>
        /// <value><c>true</c> if is horizontal loop; otherwise, <c>false</c>.</value>
        public bool isHorizontalLoop
        {
			get{ return m_IsLoop_H; }
			set{ m_IsLoop_H = value; }
        }
        /// <summary>
        /// 垂直方向是否循環。
        /// </summary>
        /// <value><c>true</c> if is vertical loop; otherwise, <c>false</c>.</value>
        public bool isVerticalLoop
        {
			get{ return m_IsLoop_V; }
			set{ m_IsLoop_V = value; }
        }
		/// <summary>
        /// 醒來時，是否重新定位。這是防止編輯期間修改了其中的參數數值，導致其位置必須重新排列。
        /// </summary>
        /// <value><c>true</c> if reposition on awake; otherwise, <c>false</c>.</value>
        public bool repositionOnAwake
        {
            get{ return m_RepositionOnAwake; }
            set{ m_RepositionOnAwake = value; }
        }
		/// <summary>
		/// 焦點是否跟著拖曳移動。若拖曳時，菜單可見範圍中有格子未被創建，則此功能自動停止。
		/// </summary>
		public bool focusOnDrag
		{
			get{ return m_FocusOnDrag; }
			set 
			{ 
				m_FocusOnDrag = value;
				// Keeps the scroll rect's isDragContent the opposite of this flag, so a drag
				// either moves the content or moves the focus.
				if (m_ScrollRect != null)
					m_ScrollRect.isDragContent = !m_FocusOnDrag;
			}
		}
		/// <summary>
		///  格子在菜單上單軸的個數。
		/// </summary>
		public override int parallelCount
		{
			get{ return m_ParallelCount; }
		}
		/// <summary>
		/// 格子的尺寸。
		/// </summary>
		public Vector2 cellSize
		{
			get{ return m_CellSize; }
			set{ m_CellSize = value; }
		}
		/// <summary>
		/// 可顯示範圍。
		/// </summary>
		/// <value>The show range.</value>
		public Vector2 showRange
		{
			get
			{
				if (scrollRect == null)
					return Vector2.zero;
				
				// The visible range is the scroll rect's sizeDelta and is zero when no scroll rect
				// is assigned.
				return scrollRect.GetComponent<RectTransform> ().sizeDelta;
			}
		}
		/// <summary>
		/// 邊界格子位置（相對格子的位置）。
		/// </summary>
		public RectOffset padding
		{
			get
			{
				m_Padding.top = m_PaddingTop;
				m_Padding.bottom = m_PaddingBottom;
				m_Padding.right = m_PaddingRight;
				m_Padding.left = m_PaddingLeft;

				return m_Padding;
			}
			set
			{
				// Each side is clamped between 0 and the matching edge distance, so edgeDistence
				// should be set first. For example, with a top edge distance of 20, a top padding
				// of 35 is stored as 20.
				m_PaddingTop = Mathematic.Clamp (value.top, 0, m_EdgeDistenceTop);
				m_PaddingBottom = Mathematic.Clamp (value.bottom, 0, m_EdgeDistenceBottom);
				m_PaddingRight = Mathematic.Clamp (value.right, 0, m_EdgeDistenceRight);
				m_PaddingLeft = Mathematic.Clamp (value.left, 0, m_EdgeDistenceLeft);
			}
		}
		/// <summary>
		/// 邊緣距離。
		/// </summary>
		public RectOffset edgeDistence
		{
			get
			{
				m_EdgeDistence.top = m_EdgeDistenceTop;
				m_EdgeDistence.bottom = m_EdgeDistenceBottom;
				m_EdgeDistence.right = m_EdgeDistenceRight;
				m_EdgeDistence.left = m_EdgeDistenceLeft;
				return m_EdgeDistence;
			}
			set
			{
				// Each inset is clamped to the visible size minus one cell on that axis. With a
				// show range of 400×300 and cells of 160×30, top and bottom can be at most 270,
				// and left and right at most 240.
				m_EdgeDistenceTop = Mathematic.Clamp (value.top, 0, (int)(this.showRange.y - this.cellSize.y));
				m_EdgeDistenceBottom = Mathematic.Clamp (value.bottom, 0, (int)(this.showRange.y - this.cellSize.y));
				m_EdgeDistenceRight = Mathematic.Clamp (value.right, 0, (int)(this.showRange.x - this.cellSize.x));
				m_EdgeDistenceLeft = Mathematic.Clamp (value.left, 0, (int)(this.showRange.x - this.cellSize.x));
			}
		}


		//*********
		// PROTECTED METHOD
		//*********
		/// <summary>
		/// 實體化
		/// </summary>
		protected override void Instantiate()
		{
            base.Instantiate();
			m_Logi = GetLogistics ();
			m_Logi.Instantiate ();
			SetParentOfCells (m_Logi.FindParentOfCells (GetParentOfCellInstances));
		}
		/// <summary>
        /// 根據菜單類型與模式，獲得菜單邏輯實體。
        /// </summary>
        private ILogisticsNeatRect GetLogistics()
		{
			// The scroll flag picks the scroll or plain logistics family, and menuMode picks
			// Preset or Spawn within it; any other mode reaches the final return null.
			if (isScroll)
			{
				switch (menuMode)
				{
					case EMenuMode.Preset: return new LogisticsNeatRectScroll_Preset (this);
					case EMenuMode.Spawn: return new LogisticsNeatRectScroll_Spawn (this);
				}
			}
			else
			{
				switch (menuMode)
				{
					case EMenuMode.Preset: return new LogisticsNeatRect_Preset (this);
					case EMenuMode.Spawn: return new LogisticsNeatRect_Spawn (this);
				}
			}

			return null;
		}
		/// <summary>
		/// 初始化。
		/// </summary>
		protected override void Initialize()
		{
			// ResetValue runs before the scroll rect is configured, so a focusOnDrag it turns off
			// is the value copied into isDragContent.
			ResetValue ();

			if (m_ScrollRect != null)
			{
				m_ScrollRect.isDragContent = !m_FocusOnDrag;
				m_ScrollRect.threshold = cellSize;
				m_ScrollRect.AddOnDragListener (OnDragMenu);
				m_ScrollRect.ResetClickData ();
			}
			// Base initialisation sits between the scroll setup and the logistics setup;
			// m_Logi.Initialize and its listeners come last.
			base.Initialize();

            m_Logi.Initialize();
			m_Logi.AddOnClickListener(OnClick);
			m_Logi.AddOnDragListener(OnDrag);
		}
		/// <summary>
		/// 重置數值，防止非法數值。
		/// </summary>
		private void ResetValue()
		{
			m_ParallelCount = Mathematic.Max (m_ParallelCount, 1);
			// Visible sizes are rounded and odd values lowered by one. A show range of 401×300
			// gives x = 400 and y = 300, and a 160×30 cell then gives width 160 and height 30,
			// each clamped to at most the visible size.
			int x = Mathematic.RoundToInt (this.showRange.x);
			if (x % 2 == 1)
				x -= 1;
			int y = Mathematic.RoundToInt (this.showRange.y);
			if (y % 2 == 1)
				y -= 1;
			int width = Mathematic.Clamp(Mathematic.RoundToInt(m_CellSize.x), 0, x);
			int height = Mathematic.Clamp(Mathematic.RoundToInt(m_CellSize.y), 0, y);

			// 若內嵌距離不可行，則使其重置。
			if (y - m_EdgeDistenceTop - m_EdgeDistenceBottom < height)
			{
				// With top and bottom distances of 150 and 130, 300 − 280 = 20 is less than height
				// 30, so both are zeroed; each axis is reset as a pair.
				m_EdgeDistenceTop = 0;
				m_EdgeDistenceBottom = 0;
			}
			if (x - m_EdgeDistenceRight - m_EdgeDistenceLeft < width)
			{
				m_EdgeDistenceRight = 0;
				m_EdgeDistenceLeft = 0;
			}

			// 若拖曳換頁功能不可行，則使其關閉。
			if (m_FocusOnDrag)
			{
				// Focus follows the drag only when the insets leave room for exactly one cell on
				// both axes. For example, y 300 with top and bottom of 135 each leaves 30, which
				// matches the height; any other leftover turns it off.
				if (y - m_EdgeDistenceTop - m_EdgeDistenceBottom != height || x - m_EdgeDistenceRight - m_EdgeDistenceLeft != width)
					m_FocusOnDrag = false;
			}
		}
        /// <summary>
        /// 當拖曳換頁時，會回呼。
        /// </summary>
        private EChangeResult OnDragMenu(EDirection direction, bool restart)
        {
            // Drag paging from the scroll rect goes through OnChangeOption, so it is ignored while
            // the menu is not operating.
            return OnChangeOption(direction, restart);
        }
		/// <summary>
		///  當菜單移動時，菜單邏輯會回呼。
		/// </summary>
		/// <param name="delta">移動差量。</param>
		private void OnDrag(Vector2 delta)
		{
			// The movement delta is not used; every move just has the logistics object run
			// Execute.
			m_Logi.Execute ();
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
		/// 依照內容清單創造所有的格子。
		/// </summary>
		/// <param name="contents">內容清單。</param>
		protected override void CreateAllCells<T>(List<T> contents)
		{
			Awake();
			// The logistics object builds the cells with this menu's instance getter and recycler
			// and returns them for SetCells. The scroll rect's click data is then reset, as in
			// Initialize.
			SetCells (m_Logi.CreateAllCell (contents, GetCellInstance, RecycleCellInstance));
			if (m_ScrollRect != null)
				m_ScrollRect.ResetClickData ();
		}
		/// <summary>
        /// 清除所有格子。
        /// </summary>
        public override void ClearCells()
		{
			DestroyAllCellInstances ();
			// Instances are destroyed even when m_Logi is still null, which is the case if this
			// runs before Instantiate.
			if (m_Logi != null)
				m_Logi.ClearCells ();
		}
		/// <summary>
		/// 設置某索引號格子的內容。
		/// </summary>
		/// <param name="index">索引號。</param>
		/// <param name="content">內容物。</param>
		public override void SetCellContent<T>(int index, T content)
		{
			Awake();
			m_Logi.SetCellContent (index, content);
		}
		/// <summary>
		/// 設置菜單中，所有的格子內容。
		/// </summary>
		/// <param name="contents">內容清單。</param>
		public override void SetCellsContent<T>(List<T> contents)
		{
			Awake();
			m_Logi.SetCellsContent (contents);
		}
		/// <summary>
        /// 重置回第一個選項，並設定焦點狀態。
        /// </summary>
        public override void ResetToFirstOption(bool isFocus)
        {
            Awake();
            m_Logi.ResetToFirstOption(isFocus);
        }
		/// <summary>
		///  設置焦點。回傳值為 0代表成功，-1代表焦點在自身，-2代表找不到正在運行的其他菜單控制器，-3代表菜單創建中....。
		/// </summary>
		public override int SetFocus()
		{
			Awake();
            // isFocused is set before delegating, so it reads true even when the logistics object
            // returns a non-zero code.
            isFocused = true;
			return m_Logi.SetFocus ();
		}
		/// <summary>
		/// 設置菜單上，任何索引號格子的焦點。回傳值為 0代表成功，-1代表焦點在自身，-2代表找不到正在運行的其他菜單控制器，-3代表菜單創建中...。
		/// </summary>
		/// <param name="index">索引號。</param>
		public override int SetFocus(int index)
		{
			Awake();
            isFocused = true;
			return m_Logi.SetFocus (index);
		}
		/// <summary>
		///  取消焦點。
		/// </summary>
		public override void Defocus()
		{
			Awake();
            isFocused = false;
			m_Logi.Defocus ();
		}
		/// <summary>
		///  某個格子是否為可操作的。
		/// </summary>
		/// <param name="index">索引號。</param>
		/// <returns><c>false</c> 表示不可操作的，<c>true</c> 表示可操作的。</returns>
		public override bool IsCellOperable(int index)
		{
            if (m_Logi != null)
                return m_Logi.IsCellActive(index);

            return false;
		}
		/// <summary>
		/// 設任何引號格子是否為顯示中。
		/// </summary>
		/// <param name="index">索引號。</param>
		/// <param name="isShowing">格子為顯示中。</param>
		public override void SetCellDisplay(int index, bool isShowing)
		{
			Awake();
			m_Logi.SetCellDisplay (index, isShowing);
		}
		/// <summary>
		/// 設任何引號格子是否為啟用。
		/// </summary>
		/// <param name="index">索引號。</param>
		/// <param name="enable">格子為啟用。。</param>
		public override void SetCellEnable(int index, bool enable)
		{
			Awake();
			m_Logi.SetCellEnable(index, enable);
		}
		/// <summary>
		///  菜單當前的索引號。若是無效索引號，則可能是 -1 或是 -100。
		/// </summary>
		/// <returns>索引號。</returns>
		public override int GetCurrentIndex()
		{
			// Returns the logistics object's choosed value unchanged, including the invalid values
			// noted above.
			return m_Logi.choosed;
		}
		/// <summary>
        /// 當點擊時，則回呼。
        /// </summary>
        /// <param name="key">對應的按鍵。</param>
		protected override void OnClick(EasyKeyCode key, int parameter)
		{
            // Clicks reported by the logistics object are passed on with the current index only
            // while operating; otherwise they are dropped.
            if (operating)
                m_OnClickEvent.Invoke(GetCurrentIndex (), key, parameter);
		}
        /// <summary>
        /// 當嘗試轉換格子時，則回呼。
        /// </summary>
        /// <param name="direction">移動的方向。</param>
        /// <param name="restart">是否從第一個格子開始重新"運算格子移動的可能性"。</param>
        protected override EChangeResult OnChangeOption(EDirection direction, bool restart)
        {
            if (operating)
            {
                // The change event fires with the index after the move. When the menu is not
                // operating, nothing moves, no event fires and Normal is returned.
                EChangeResult result = m_Logi.ChangeOption(restart, direction);
                m_OnChangeOptionEvent.Invoke(GetCurrentIndex(), direction, result);
                return result;
            }
            else
            {
                return EChangeResult.Normal;
            }
        }
        /// <summary>
		///  腳本重新安放位置。
		/// </summary>
		[ContextMenu ("Reset Position")]
		private void ResetPosition()
		{
			m_ParallelCount = Mathematic.Max (m_ParallelCount, 1);
			// Builds a fresh logistics object instead of using m_Logi, so this context-menu
			// command does not depend on Instantiate having run. The parallel count is clamped
			// first, as in ResetValue.
			ILogisticsNeatRect logi = GetLogistics ();
			logi.ReorganizeForEditor (this, SetCells);
		}
	}
}
