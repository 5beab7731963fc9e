/*
 * Rectangular menu logic that forwards operating state, click mode and disable-focus to the
 * RectMenu, and moves the selection through a grid layout. Focus changes give each seat its grid
 * (Manhattan) distance from the focused cell. Cells come from an optional factory delegate or from
 * a clone of the menu's cell original, and go back through an optional recycle delegate or are
 * destroyed.
 */
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI.Menu
{
	public abstract class ILogisticsNeatRect : ILogisticsNeat
	{
		protected RectMenu m_Menu;
		/// <summary>
		/// Assigned by a subclass during Instantiate; ChangeOption and RecalculateFocusDistance
		/// need it set.
		/// </summary>
		protected ILayoutNeatRect m_Layout;
		protected GetCellDelegate m_GetCellMethod;
		protected RecycleCellDelegate m_RecycleCellMethod;

		public ILogisticsNeatRect(RectMenu menu)
		{
			m_Menu = menu;
		}

		public override EChangeResult ChangeOption(bool restart, EDirection direction)
		{
			// The layout writes the new choice straight into m_Choosed by ref; SetFocus then
			// clamps it, falls back to a usable seat and applies focus.
			EChangeResult changeResult = m_Layout.ChangeOption(ref m_Choosed, restart, direction);
			SetFocus(m_Choosed);

			return changeResult;
		}

		/// <summary>
		/// Stores the delegates first so the protected overload, and the GetCellInstance and
		/// RecycleCellInstance calls it may make, use them.
		/// </summary>
		public ICell[] CreateAllCell<T>(List<T> contents, GetCellDelegate getCellMethod, RecycleCellDelegate recycleCellMethod) where T : IContent
		{
			m_GetCellMethod = getCellMethod;
			m_RecycleCellMethod = recycleCellMethod;

			return CreateAllCell(contents);
		}

		/// <summary>
		/// Default creates nothing and returns null; concrete layouts override it.
		/// </summary>
		protected virtual ICell[] CreateAllCell<T>(List<T> contents) where T : IContent { return null; }

		[System.Serializable]
		public class OnDragEvent : UnityEvent<Vector2> { }

		protected override bool IsOperaing()
		{
			return m_Menu.operating;
		}

		protected override IClick.EClickMode GetSpecifiedDrivenMode()
		{
			return m_Menu.clickMode;
		}

		protected override bool IsDisableFocus()
		{
			return m_Menu.isDisableFocus;
		}

		protected override void RecalculateFocusDistance(int focusIndex)
		{
			if (allSeats == null)
			{
				return;
			}

			int totalHorizontalCount = m_Layout.GetTotalHorizontalCount();
			int totalVerticalCount = m_Layout.GetTotalVerticalCount();
			int focusHorizontal = m_Layout.Index2Horizontal(focusIndex);
			int focusVertical = m_Layout.Index2Vertical(focusIndex);

			for (int h = 0; h < totalHorizontalCount; h++)
			{
				for (int v = 0; v < totalVerticalCount; v++)
				{
					// Grid positions that map outside the seat array are skipped.
					int index = m_Layout.HV2Index(h, v);
					if (index < 0 || index > allSeats.Length - 1)
					{
						continue;
					}

					// Example: focus at (1,1) and a cell at (3,0) give 2 + 1 = 3.
					int dis = Mathematic.Abs(h - focusHorizontal) + Mathematic.Abs(v - focusVertical);
					allSeats[index].SetFocusDistance(dis);
				}
			}
		}

		/// <summary>
		/// Tries the factory first; a null from it falls through to cloning the menu's cell
		/// original, and the result is null when neither exists.
		/// </summary>
		protected ICell GetCellInstance(int count)
		{
			ICell cell = null;
			if (m_GetCellMethod != null)
			{
				cell = m_GetCellMethod(count);
				if (cell != null)
				{
					return cell;
				}
			}

			if (m_Menu.cellOriginal != null)
			{
				cell = Object.Instantiate(m_Menu.cellOriginal);
				return cell;
			}

			return null;
		}

		/// <summary>
		/// Without a recycle delegate, the cell's GameObject is destroyed.
		/// </summary>
		protected void RecycleCellInstance(ICell cell)
		{
			if (cell == null)
			{
				return;
			}

			if (m_RecycleCellMethod != null)
			{
				m_RecycleCellMethod(cell);
			}
			else
			{
				Object.Destroy(cell.gameObject);
			}
		}

		public virtual void ReorganizeForEditor(RectMenu menu, SetCellsDelegate setCellsMethod) { }
	}
}
