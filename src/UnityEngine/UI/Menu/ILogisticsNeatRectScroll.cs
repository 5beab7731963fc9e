/*
 * Drives a scrolling rectangular menu. Instantiate takes the scroll rect's content as the cell
 * table and builds the layout; Initialize then caches the table position, so it must run
 * afterwards. Focus changes call CorrectScrollBarValue, which computes normalized targets that
 * bring the focused column and row into view, and CorrectBar starts an animation that OnUpdate
 * plays over a duration set by ResetScrollFactor. When not animating, OnUpdate reports outside
 * movement of the table through the drag event. Helpers size the visible cell pool, show or hide
 * scrollbar graphics and find the cell at the viewport center.
 */
using UnityEngine.Events;

namespace UnityEngine.UI.Menu
{
	public abstract class ILogisticsNeatRectScroll : ILogisticsNeatRect
	{
		/// <summary>
		/// Factor applied to the visible range in GetElementCount so the cell pool covers 20% more
		/// than what is shown.
		/// </summary>
		public static readonly float EDGE_RESERVED = 1.2f;

		/// <summary>
		/// True while OnUpdate is animating from the start values to the target values.
		/// </summary>
		private bool m_Correcting = false;
		private bool m_IsDrag_H = false;
		private bool m_IsDrag_V = false;
		protected RectTransform m_CellTable;
		/// <summary>
		/// Animation progress; it runs from 0 upward and is clamped to 1 when used.
		/// </summary>
		private float m_Lerp;
		private float m_ScrollFactor;
		private float m_SBValueInitH;
		private float m_SBValueInitV;
		/// <summary>
		/// Normalized targets in 0..1, set by CorrectScrollBarValue or copied from the current
		/// position by SyncBarValue.
		/// </summary>
		protected float m_TargetValueH;
		protected float m_TargetValueV;
		/// <summary>最大滚动范围（水平）</summary>
		protected float m_MoveRangeHorizontal;
		/// <summary>最大滚动范围（垂直）</summary>
		protected float m_MoveRangeVertical;
		protected int m_MinHorizontalCount;
		protected int m_MinVerticalCount;
		/// <summary>
		/// Last seen table position, used to detect movement caused outside the animation.
		/// </summary>
		private Vector2 m_PrevCellTablePosition;
		protected Vector2 m_ShowRange;
		protected Vector2 m_ContentTotalSize;
		private ILogisticsNeatRect.OnDragEvent m_OnDrag = new ILogisticsNeatRect.OnDragEvent();

		public ILogisticsNeatRectScroll(RectMenu menu) : base(menu) { }

		/// <summary>
		/// Horizontal value is the negated x over the range; for a range of 200 and x = -50 it is
		/// 0.25.
		/// </summary>
		protected virtual float m_SBCurrValue_H
		{
			get
			{
				if (Mathematic.Approximate(m_MoveRangeHorizontal, 0))
				{
					return 0;
				}

				float result = -m_CellTable.anchoredPosition.x / m_MoveRangeHorizontal;
				return result;
			}
			// Clamps to 0..1 before writing, and pins x to 0 when there is no range.
			set
			{
				if (Mathematic.Approximate(m_MoveRangeHorizontal, 0))
				{
					m_CellTable.anchoredPosition = new Vector2(0, m_CellTable.anchoredPosition.y);
					return;
				}

				value = Mathematic.Clamp01(value);
				float result = -value * m_MoveRangeHorizontal;
				m_CellTable.anchoredPosition = new Vector2(result, m_CellTable.anchoredPosition.y);
			}
		}

		/// <summary>
		/// Vertical uses positive y, so scrolling down moves the content up.
		/// </summary>
		protected virtual float m_SBCurrValue_V
		{
			get
			{
				if (Mathematic.Approximate(m_MoveRangeVertical, 0))
				{
					return 0;
				}

				float result = m_CellTable.anchoredPosition.y / m_MoveRangeVertical;
				return result;
			}
			set
			{
				if (Mathematic.Approximate(m_MoveRangeVertical, 0))
				{
					m_CellTable.anchoredPosition = new Vector2(m_CellTable.anchoredPosition.x, 0);
					return;
				}

				value = Mathematic.Clamp01(value);
				float result = value * m_MoveRangeVertical;
				m_CellTable.anchoredPosition = new Vector2(m_CellTable.anchoredPosition.x, result);
			}
		}

		public override void Instantiate()
		{
			base.Instantiate();

			if (m_Menu.scrollRect != null)
			{
				m_CellTable = m_Menu.scrollRect.content;
			}

			// 快速设置滚动信息
			m_Layout = ILayoutNeatRect.GetNeatRect(m_Menu, this);
			m_Layout.Instantiate();
		}

		/// <summary>
		/// Reads m_CellTable, so Instantiate must already have found the scroll rect content.
		/// </summary>
		public override void Initialize()
		{
			base.Initialize();

			// 缓存数据
			m_PrevCellTablePosition = m_CellTable.anchoredPosition;
		}

		public override void OnUpdate()
		{
			if (m_Correcting)
			{
				// Frame time is capped at 0.05 s; with ResetScrollFactor(0.25) the factor is 4, so
				// a 0.016 s frame advances about 0.064.
				m_Lerp += Mathematic.Min(Time.unscaledDeltaTime, 0.05f) * m_ScrollFactor;
				m_SBCurrValue_H = Mathematic.Lerp(m_SBValueInitH, m_TargetValueH, Mathematic.Clamp01(m_Lerp));
				m_SBCurrValue_V = Mathematic.Lerp(m_SBValueInitV, m_TargetValueV, Mathematic.Clamp01(m_Lerp));

				// On finishing, the cached position is synced so the final step is not reported as
				// a drag.
				if (m_Lerp >= 1)
				{
					m_Correcting = false;
					m_PrevCellTablePosition = m_CellTable.anchoredPosition;
				}

				// Execute runs on every animated frame so subclasses can refresh cells while the
				// view moves.
				Execute();
			}
			else
			{
				if (m_CellTable != null)
				{
					if (m_PrevCellTablePosition != m_CellTable.anchoredPosition)
					{
						// The delta is previous minus current, so moving the content left by 10
						// reports +10 on x.
						m_OnDrag.Invoke(m_PrevCellTablePosition - m_CellTable.anchoredPosition);
					}
					m_PrevCellTablePosition = m_CellTable.anchoredPosition;
				}
			}

			base.OnUpdate();
			// Pins each axis to 0 unless CheckDragStatus found the content larger than the view on
			// that axis.
			m_CellTable.anchoredPosition = new Vector2(m_IsDrag_H ? m_CellTable.anchoredPosition.x : 0, m_IsDrag_V ? m_CellTable.anchoredPosition.y : 0);
		}

		public override void AddOnDragListener(UnityAction<Vector2> delta)
		{
			m_OnDrag.AddListener(delta);
		}

		protected override void OnClickCell(int index, EasyKeyCode key, IClick.EClickMode mode, int parameter)
		{
			if (!m_Menu.operating)
			{
				return;
			}

			if (!IsCellActive(index))
			{
				return;
			}

			if (GetSpecifiedDrivenMode() != mode)
			{
				return;
			}

			// Copies the actual (possibly dragged) position into the targets first, so the
			// correction that SetFocus triggers measures from where the view really is.
			SyncBarValue();
			SetFocus(index);
			m_OnClick(key, parameter);
		}

		protected void SyncBarValue()
		{
			m_TargetValueH = m_SBCurrValue_H;
			m_TargetValueV = m_SBCurrValue_V;
		}

		protected override void OnFocused(int focusIndex)
		{
			base.OnFocused(focusIndex);
			// After the base has updated focus distances, the view is scrolled to the newly
			// focused cell.
			CorrectScrollBarValue(focusIndex);
		}

		/// <summary>
		/// Rows and columns are passed one-based so that row * cellSize is the far edge of the
		/// cell; the animation starts only when an axis changed.
		/// </summary>
		protected virtual void CorrectScrollBarValue(int index)
		{
			bool hAdjust = CorrectScrollBarValue(ref m_TargetValueH, m_ContentTotalSize.x, m_ShowRange.x, m_Menu.cellSize.x, m_Menu.padding.left, m_Menu.edgeDistence.right, m_Menu.edgeDistence.left, m_Layout.Index2Horizontal(index) + 1);
			bool vAdjust = CorrectScrollBarValue(ref m_TargetValueV, m_ContentTotalSize.y, m_ShowRange.y, m_Menu.cellSize.y, m_Menu.padding.top, m_Menu.edgeDistence.bottom, m_Menu.edgeDistence.top, m_Layout.Index2Vertical(index) + 1);

			if (hAdjust || vAdjust)
			{
				CorrectBar();
			}
		}

		protected bool CorrectScrollBarValue(ref float targetValue, float contentTotalSize, float showRange, float cellSize, float padding, float edgeDistenceP, float edgeDistenceN, int row)
		{
			// scrollLength is the scrollable length; the target value maps 0..1 onto it.
			float scrollLength = contentTotalSize - showRange;
			float val = targetValue;

			// Example: content 1000, show 300 (scrollLength 700), cell 100, padding 0, edges 0,
			// val 0, row 5: the far edge at 500 is beyond 300, so val becomes (500 - 300) / 700 ≈
			// 0.286; the frame time only adds a little slack to the comparison.
			if (row * cellSize + padding > val * scrollLength + showRange - edgeDistenceP + Time.unscaledDeltaTime)
			{
				// When scrollLength is 0 this divides by zero; the setters then ignore the value since
				// the range is near zero.
				val = (row * cellSize + padding - (showRange - edgeDistenceP)) / scrollLength;
				targetValue = val;
				return true;
			}
			else if ((row - 1) * cellSize + padding < val * scrollLength + edgeDistenceN - Time.unscaledDeltaTime)
			{
				// The near edge lies before the visible start, so the view scrolls back until the
				// near edge sits at edgeDistenceN.
				val = ((row - 1) * cellSize + padding - edgeDistenceN) / scrollLength;
				targetValue = val;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Starts the animation from the current values, so a correction begun mid-animation
		/// continues smoothly from where the view is.
		/// </summary>
		protected void CorrectBar()
		{
			m_Lerp = 0;
			m_SBValueInitH = m_SBCurrValue_H;
			m_SBValueInitV = m_SBCurrValue_V;
			m_Correcting = true;
		}

		/// <summary>
		/// Factor is the reciprocal of the duration, so m_Lerp reaches 1 after about duration
		/// seconds of capped frame time.
		/// </summary>
		protected void ResetScrollFactor(float duration)
		{
			m_ScrollFactor = 1f / duration;
		}

		/// <summary>
		/// True only when the viewport, rounded down to an even size and minus both edges, equals
		/// exactly one cell on both axes; for example a show size of 301 becomes 300, and edges of
		/// 100 and 100 leave 100, which matches a 100 cell.
		/// </summary>
		protected bool IsFocusOnDrag(Vector2 showSize, RectOffset edgeDistence, Vector2 cellSize)
		{
			int refreshShowH = Mathematic.RoundToInt(showSize.x);
			if (refreshShowH % 2 == 1)
			{
				refreshShowH--;
			}
			int refreshShowV = Mathematic.RoundToInt(showSize.y);
			if (refreshShowV % 2 == 1)
			{
				refreshShowV--;
			}

			int cellSizeH = Mathematic.Clamp(Mathematic.RoundToInt(cellSize.x), 0, refreshShowH);
			int cellSizeV = Mathematic.Clamp(Mathematic.RoundToInt(cellSize.y), 0, refreshShowV);

			if (refreshShowV - edgeDistence.top - edgeDistence.bottom != cellSizeV
				|| refreshShowH - edgeDistence.right - edgeDistence.left != cellSizeH)
			{
				return false;
			}

			return true;
		}

		protected int GetElementCount(Vector2 showRange, Vector2 cellSize)
		{
			// Example: a show range of 500 with 100 cells gives 5, which is below 600, so 6, then
			// made odd to 7, and finally capped by the layout's total.
			m_MinHorizontalCount = Mathematic.CeilToInt(showRange.x / cellSize.x);

			if (m_MinHorizontalCount * cellSize.x < showRange.x * EDGE_RESERVED)
			{
				m_MinHorizontalCount = Mathematic.CeilToInt(showRange.x * EDGE_RESERVED / cellSize.x);
			}

			m_MinVerticalCount = Mathematic.CeilToInt(showRange.y / cellSize.y);

			if (m_MinVerticalCount * cellSize.y < showRange.y * EDGE_RESERVED)
			{
				m_MinVerticalCount = Mathematic.CeilToInt(showRange.y * EDGE_RESERVED / cellSize.y);
			}

			// 格子数量保持为奇数
			if (m_MinHorizontalCount % 2 == 0)
			{
				m_MinHorizontalCount += 1;
			}
			if (m_MinVerticalCount % 2 == 0)
			{
				m_MinVerticalCount += 1;
			}

			// Never more than the layout actually has, so small menus do not allocate empty cells.
			int horizontalCount = Mathematic.Min(m_MinHorizontalCount, m_Layout.GetTotalHorizontalCount());
			int verticalCount = Mathematic.Min(m_MinVerticalCount, m_Layout.GetTotalVerticalCount());

			return horizontalCount * verticalCount;
		}

		/// <summary>
		/// Hides scrollbars by disabling every graphic under them, so the scrollbar objects stay
		/// active.
		/// </summary>
		protected void SetScrollBarState()
		{
			Scrollbar hScrollbar = m_Menu.scrollRect.horizontalScrollbar;
			Scrollbar vScrollbar = m_Menu.scrollRect.verticalScrollbar;

			bool hVisiable = false;
			bool vVisiable = false;

			switch (m_Menu.scrollBarDisplay)
			{
				case RectMenu.EScrollBarDisplay.OnlyNeed:
					hVisiable = m_ContentTotalSize.x > m_ShowRange.x;
					vVisiable = m_ContentTotalSize.y > m_ShowRange.y;
					break;
				case RectMenu.EScrollBarDisplay.AlwaysShow:
					hVisiable = true;
					vVisiable = true;
					break;
				case RectMenu.EScrollBarDisplay.AlwaysHide:
					hVisiable = false;
					vVisiable = false;
					break;
			}

			if (hScrollbar != null)
			{
				MaskableGraphic[] hScrollChild = hScrollbar.GetComponentsInChildren<MaskableGraphic>();
				for (int i = 0; i < hScrollChild.Length; i++)
				{
					hScrollChild[i].enabled = hVisiable;
				}
			}
			if (vScrollbar != null)
			{
				MaskableGraphic[] vScrollChild = vScrollbar.GetComponentsInChildren<MaskableGraphic>();
				for (int i = 0; i < vScrollChild.Length; i++)
				{
					vScrollChild[i].enabled = vVisiable;
				}
			}
		}

		protected int GetCenterIndex_H()
		{
			float cellWidth = m_Menu.cellSize.x;
			// Example: x = -250, show 400, padding 10, cell 100 give (250 + 200 - 10) / 100 = 4.4,
			// so column 4; without a table the position is taken as 0.
			int centerIndex = m_CellTable != null ? Mathematic.FloorToInt((-m_CellTable.anchoredPosition.x + m_ShowRange.x * 0.5f - m_Menu.padding.left) / cellWidth) : Mathematic.FloorToInt((m_ShowRange.x * 0.5f - m_Menu.padding.left) / cellWidth);
			return centerIndex;
		}

		protected int GetCenterIndex_V()
		{
			float cellHeight = m_Menu.cellSize.y;
			int centerIndex = m_CellTable != null ? Mathematic.FloorToInt((m_CellTable.anchoredPosition.y + m_ShowRange.y * 0.5f - m_Menu.padding.top) / cellHeight) : Mathematic.FloorToInt((m_ShowRange.y * 0.5f - m_Menu.padding.top) / cellHeight);
			return centerIndex;
		}

		/// <summary>
		/// These flags feed the axis pinning at the end of OnUpdate.
		/// </summary>
		protected void CheckDragStatus()
		{
			m_IsDrag_H = m_ContentTotalSize.x > m_ShowRange.x;
			m_IsDrag_V = m_ContentTotalSize.y > m_ShowRange.y;
		}
	}
}
