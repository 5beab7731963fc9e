/*
 * Lays out seats on a ring and turns it as the choice changes. A focus change adds the shortest
 * signed seat count between the old and new choice, times the angle per seat, to the target angle,
 * and restacks the seats so nearer ones draw on top. While the menu turns on change, OnUpdate
 * eases the current angle toward the target and Correct repositions, and optionally rotates, each
 * seat around the center. Cells come from optional delegates, falling back to instantiating or
 * destroying.
 */
using System.Collections.Generic;

namespace UnityEngine.UI.Menu
{
	public abstract class ILogisticsNeatRing : ILogisticsNeat
	{
		protected RingMenu m_Menu;
		protected ILayoutNeatRing m_Layout;
		protected Seat_Ring[] m_AllSeats;
		protected RectTransform m_CenterRectTransform;
		protected GetCellDelegate m_GetCellMethod;
		protected RecycleCellDelegate m_RecycleCellMethod;
		/// <summary>
		/// Angle applied to the whole ring; seat i sits at -m_EachAngle * i + m_CurrAngle plus the
		/// menu's z rotation.
		/// </summary>
		protected float m_CurrAngle;
		protected float m_EachAngle;
		private float m_ScrollFactor;
		protected float m_TargetAngle;
		protected Vector2 m_Center;
		protected Vector2 m_FirstPosition; // 参考位置

		public ILogisticsNeatRing(RingMenu menu)
		{
			m_Menu = menu;
		}

		protected override ISeat[] allSeats { get { return m_AllSeats; } }

		public override void Instantiate()
		{
			base.Instantiate();
			// 快速设置滚动信息
			m_Layout = ILayoutNeatRing.GetNeatRing(m_Menu, this);
			m_Layout.Instantiate();
		}

		public override void OnUpdate()
		{
			base.OnUpdate();

			// With turning off, the target angle still changes but seats are not moved here.
			if (!m_Menu.isTurningOnChange)
			{
				return;
			}

			// 角度逼近
			if (Mathematic.Approximate(m_CurrAngle, m_TargetAngle))
			{
				return;
			}

			if (m_CurrAngle > m_TargetAngle)
			{
				// Moves a fraction of the remaining gap each frame: gap 90, factor 5 and a 0.02 s
				// frame step 9 degrees, so motion slows near the target.
				m_CurrAngle -= Time.unscaledDeltaTime * (m_CurrAngle - m_TargetAngle) * m_ScrollFactor;
				if (m_CurrAngle < m_TargetAngle)
				{
					// Clamps an overshoot caused by a large frame time onto the target.
					m_CurrAngle = m_TargetAngle;
				}
			}
			else
			{
				m_CurrAngle += Time.unscaledDeltaTime * (m_TargetAngle - m_CurrAngle) * m_ScrollFactor;
				if (m_CurrAngle > m_TargetAngle)
				{
					m_CurrAngle = m_TargetAngle;
				}
			}

			Correct();
		}

		private void Correct()
		{
			for (int i = 0; i < m_AllSeats.Length; i++)
			{
				// Every seat is rotated from the same reference position about m_Center; the
				// layout's RotateHandler then applies the menu's rotation.
				Vector3 newPos = Mathematic.AroundPointWithZRotation(new Vector3(m_FirstPosition.x, m_FirstPosition.y, 0), m_Center, -m_EachAngle * i + m_CurrAngle + m_Menu.rotation.z);
				newPos = m_Layout.RotateHandler(newPos, m_Center, m_Menu.rotation);
				m_AllSeats[i].SetPosition(new Vector2(newPos.x, newPos.y));
				m_AllSeats[i].ResetPosition();

				// When irradiation is set, each seat also turns by its own ring angle.
				if (m_Menu.irradiation)
				{
					m_AllSeats[i].SetRotation(Quaternion.Euler(new Vector3(0, 0, -m_EachAngle * i + m_CurrAngle + m_Menu.rotation.z)));
					m_AllSeats[i].ResetRotation();
				}
			}
		}

		public EDirection DragRing(bool isClockwise)
		{
			return m_Layout.DragRing(isClockwise);
		}

		public RectTransform GetCenterRectTransform()
		{
			return m_CenterRectTransform;
		}

		public override EChangeResult ChangeOption(bool restart, EDirection direction)
		{
			EChangeResult changeResult = m_Layout.ChangeOption(ref m_Choosed, restart, direction);
			// The layout has already written m_Choosed, so the offset added in OnFocused is 0
			// unless SetFocus fell back to another seat; the turn comes from GetCorrectionAngle.
			SetFocus(m_Choosed);
			m_TargetAngle = m_Layout.GetCorrectionAngle(direction, m_TargetAngle, m_EachAngle);

			return changeResult;
		}

		public ICell[] CreateAllCell<T>(List<T> contents, GetCellDelegate getCellMethod, RecycleCellDelegate recycleCellMethod) where T : IContent
		{
			m_GetCellMethod = getCellMethod;
			m_RecycleCellMethod = recycleCellMethod;

			return CreateAllCell(contents);
		}

		protected virtual ICell[] CreateAllCell<T>(List<T> contents) where T : IContent { return null; }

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

			SetFocus(index);
			m_OnClick(key, parameter);
		}

		private int GetOffset(int currIndex, int targetIndex)
		{
			// Example with 8 seats, current 1 and target 7: offset1 = min(6, 2) = 2 and offset2 =
			// 6, which is not under 4, so the result is -2 (the short way backwards).
			int offset1 = Mathematic.Min(Mathematic.Abs(currIndex - targetIndex), Mathematic.Abs(Mathematic.Abs(currIndex - targetIndex) - allSeats.Length));
			int offset2 = (targetIndex - currIndex + allSeats.Length) % allSeats.Length;
			return offset2 < allSeats.Length * 0.5f ? offset1 : -offset1;
		}

		protected override bool IsOperaing()
		{
			return m_Menu.operating;
		}

		protected override IClick.EClickMode GetSpecifiedDrivenMode()
		{
			return m_Menu.clickMode;
		}

		protected override void ClearAllCells()
		{
			m_AllSeats = null;
		}

		protected override bool IsDisableFocus()
		{
			return m_Menu.isDisableFocus;
		}

		protected override void OnFocused(int focusIndex)
		{
			base.OnFocused(focusIndex);
			ResetCellDepth(focusIndex);
			// m_Choosed still holds the previous choice here, because SetFocus records the new one
			// after this hook.
			m_TargetAngle += GetOffset(m_Choosed, focusIndex) * m_EachAngle;
		}

		protected void ResetCellDepth(int focusIndex)
		{
			List<Seat_Ring> cellArray = new List<Seat_Ring>(m_AllSeats);
			// Sorted by ascending distance, then raised from farthest to nearest, so the focused
			// seat (distance 0) ends as the last sibling, drawn on top.
			cellArray.Sort((Seat_Ring x, Seat_Ring y) => { return x.focusDistance.CompareTo(y.focusDistance); });
			for (int i = cellArray.Count - 1; i >= 0; i--)
			{
				cellArray[i].SetSiblingIndex(int.MaxValue);
			}
		}

		protected override void RecalculateFocusDistance(int focusIndex)
		{
			if (allSeats == null)
			{
				return;
			}

			for (int i = 0; i < allSeats.Length; i++)
			{
				// Ring distance: with 8 seats, focus 1 and seat 7 give min(6, 2) = 2.
				int dis = Mathematic.Min(Mathematic.Abs(focusIndex - i), Mathematic.Abs(Mathematic.Abs(focusIndex - i) - allSeats.Length));
				allSeats[i].SetFocusDistance(dis);
			}
		}

		protected void ResetScrollFactor(float duration)
		{
			// Higher factor means faster easing; duration must be non-zero.
			m_ScrollFactor = 1f / duration;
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

		public virtual void ReorganizeForEditor(RingMenu menu, SetCellsDelegate setCellsMethod) { }
	}
}
