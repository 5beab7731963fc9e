/*
 * Arranges a menu's cells on a circle and hands layout, content, focus and option changes to a
 * Preset or Spawn ring logistics object chosen by menuMode. It also implements IRing for DragRing:
 * GetCenterRectTransform supplies the ring's centre, and Drag turns a clockwise flag into an
 * option change. Calls that touch m_Logi run Awake first, and click and change events are raised
 * only while the menu is operating. A change along the layout axis is always reported as Normal.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine.UI.Menu
{
	/// <summary>
	///  iMenu。使用圓形邏輯的菜單組件。
	/// </summary>
	[AddComponentMenu("UI/iMenu/Menu/Ring")]
	public class RingMenu : IMenuNeat, IRing
	{
		//*********
		// SERIAL FIELD
		//*********
		[HideInInspector, SerializeField]
		private bool m_IsTurningOnChange = true;
		[HideInInspector, SerializeField]
		private int m_Radius = 200; //, 半徑
		[HideInInspector, SerializeField]
		private bool m_Irradiation; //, 是否有輻射效果

		[SerializeField]
		private Vector2 m_CenterOffset; //, 中心點位移
		[SerializeField]
		private Vector3 m_Rotation; //, 菜單的旋轉


		//*********
		// PRIVATE FIELD
		//*********
		private ILogisticsNeatRing m_Logi; //, 使用的菜單邏輯
		/// <summary>
		/// 切換格子時，同時旋轉菜單。
		/// </summary>
		/// <value><c>true</c> if is turning on change; otherwise, <c>false</c>.</value>
		public bool isTurningOnChange
		{
			get{ return m_IsTurningOnChange; }
			set{ m_IsTurningOnChange = value; }
		}
		/// <summary>
		/// 半徑。
		/// </summary>
		public int radius
		{
			get{ return m_Radius; }
			// Negative values are stored as 0; for example, setting -5 stores 0.
			set { value = Mathematic.Max(0, value);
				m_Radius = value;}
		}
		/// <summary>
		/// 是否有輻射效果。
		/// </summary>
		public bool irradiation
		{
			get{ return m_Irradiation; }
			set{ m_Irradiation = value; }
		}
		/// <summary>
        /// 菜單中心位置(相對於雙父圖層)。
        /// </summary>
        public Vector2 centerOffset
        {
            get{ return m_CenterOffset; }
            set{ m_CenterOffset = value; }
        }
		/// <summary>
		/// 旋轉。
		/// </summary>
		public Vector3 rotation
		{
			get{ return m_Rotation; }
			set{ m_Rotation = value; }
		}



		//*********
		// PROTECTED METHOD
		//*********
		/// <summary>
		/// 實體化。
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
		private ILogisticsNeatRing GetLogistics()
		{
			// Any menu mode other than Preset or Spawn returns null.
			switch (menuMode)
			{
				case EMenuMode.Preset: return new LogisticsNeatRing_Preset (this);
				case EMenuMode.Spawn: return new LogisticsNeatRing_Spawn (this);
			}

			return null;
		}
		/// <summary>
		/// 初始化。
		/// </summary>
		protected override void Initialize()
		{
			// There is no value sanitising or scroll setup here, so base initialisation runs
			// first, and the logistics object is then initialised and subscribed.
			base.Initialize();

			m_Logi.Initialize();
			m_Logi.AddOnClickListener(OnClick);
			m_Logi.AddOnDragListener (OnDrag);
		}
		/// <summary>
		///  當菜單移動時，菜單邏輯會回呼。
		/// </summary>
		/// <param name="delta">移動差量。</param>
		private void OnDrag(Vector2 delta)
		{
			// The delta is unused; each move only has the logistics object run Execute.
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
			// There is no scroll rect here, so no click data is reset after the cells are built.
			SetCells (m_Logi.CreateAllCell (contents, GetCellInstance, RecycleCellInstance));
		}
		/// <summary>
		/// 清除所有格子。
		/// </summary>
		public override void ClearCells()
		{
			DestroyAllCellInstances ();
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
            m_Logi.SetCellContent<T>(index, content);
		}
		/// <summary>
		/// 設置菜單中，所有的格子內容。
		/// </summary>
		/// <param name="contents">內容清單。</param>
		public override void SetCellsContent<T>(List<T> contents)
		{
			Awake();
            m_Logi.SetCellsContent<T>(contents);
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
            // isFocused becomes true whatever code the logistics object returns.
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
            // Reports false while the logistics object has not been created.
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
			return m_Logi.choosed;
		}
		/// <summary>
        /// 當點擊時，則回呼。
        /// </summary>
        /// <param name="key">對應的按鍵。</param>
		protected override void OnClick(EasyKeyCode key, int parameter)
		{
            if (operating)
                m_OnClickEvent.Invoke(GetCurrentIndex(), key, parameter);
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
                // In a Horizontal layout, Left or Right moves round the ring, so IsLoop replaces
                // the result with Normal before the event fires. Up or Down keep the logistics
                // result.
                EChangeResult result = m_Logi.ChangeOption(restart, direction);

                // 環型限於方向鍵的操作不具有輪迴
                if (IsLoop(direction))
                    result = EChangeResult.Normal;

                m_OnChangeOptionEvent.Invoke(GetCurrentIndex(), direction, result);
                return result;
            }
            else
            {
                return EChangeResult.Normal;
            }
        }
        /// <summary>
        /// 方向是否讓環型菜單自體運轉成環。
        /// </summary>
        /// <param name="direction">Direction.</param>
        private bool IsLoop(EDirection direction)
        {
            // Only Horizontal with Left or Right and Vertical with Up or Down count as looping;
            // any other layout mode or cross-axis direction returns false.
            switch (operaDirection)
            {
                case ELayoutMode.Horizontal:
                    if (direction == EDirection.Right || direction == EDirection.Left)
                        return true;
                    break;
                case ELayoutMode.Vertical:
                    if (direction == EDirection.Up || direction == EDirection.Down)
                        return true;
                    break;
            }

            return false;
        }
		/// <summary>
		///  拖曳控制菜單。
		/// </summary>
		/// <param name="isClockwise">是否為順時針。</param>
		void IRing.Drag(bool isClockwise)
		{
			// The logistics object maps the clockwise flag to a direction, and the normal
			// option-change path then runs with restart false. A drag is therefore ignored while
			// the menu is not operating, and IsLoop normalises its result as it does for a key
			// press.
			OnChangeOption (m_Logi.DragRing (isClockwise), false);
		}
		/// <summary>
		/// 提供中心的矩形Transform。
		/// </summary>
		/// <returns>中心的矩形Transform。</returns>
		RectTransform IRing.GetCenterRectTransform()
		{
			// Awake runs first because DragRing asks for the centre in its own Instantiate and
			// again at each drag start, which may happen before this menu has built m_Logi.
			Awake();
			return m_Logi.GetCenterRectTransform ();
		}
        /// <summary>
        /// 腳本重新安放位置。
        /// </summary>
        [ContextMenu ("Reset Position")]
		private void ResetPosition()
		{
			// Uses a fresh logistics object rather than m_Logi, so the context-menu command does
			// not depend on Instantiate having run.
			ILogisticsNeatRing logi = GetLogistics ();
			logi.ReorganizeForEditor (this, SetCells);
		}
	}
}
