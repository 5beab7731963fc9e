/*
 * Base selection logic for a menu made of seats, which a subclass supplies through allSeats; it
 * tracks the chosen index in m_Choosed. SetFocus and ResetToFirstOption settle on an operable seat
 * and call the OnFocused hook before recording the choice. They then raise that seat to the top,
 * focus it and unfocus every other seat. A click passes through OnClickCell, which checks that the
 * menu is operating, that the cell is active and that the click mode matches, then focuses the
 * cell and fires the single listener.
 */
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI.Menu
{
	public abstract class ILogistics
	{
		/// <summary>
		/// Holds one listener only; each AddOnClickListener call replaces the previous one.
		/// </summary>
		protected UnityAction<EasyKeyCode, int> m_OnClick;
		/// <summary>
		/// Written only after OnFocused has run, so overrides of OnFocused still see the previous
		/// choice here.
		/// </summary>
		protected int m_Choosed = 0;

		public delegate bool GetCellInstanceParentDelegate(ref Transform parent);
		public delegate void SetCellsDelegate(ICell[] cells);

		public int seatTotalCount { get { if (allSeats != null) return allSeats.Length; else return 0; } }
		public int choosed { get { return m_Choosed; } }

		/// <summary>
		/// A null array is treated as having no seats by the members below.
		/// </summary>
		protected abstract ISeat[] allSeats { get; }


		public virtual void Instantiate()
		{
		}

		public virtual void Initialize()
		{
		}

		public virtual void OnSystemEnable()
		{
			// Lets each seat snap straight to its current status when the menu is enabled.
			QuickSetStatus();
		}

		private void QuickSetStatus()
		{
			if (allSeats == null)
			{
				return;
			}

			for (int i = 0; i < allSeats.Length; i++)
			{
				if (allSeats[i] != null)
				{
					allSeats[i].QuickSetStatus();
				}
			}
		}

		public virtual void OnUpdate()
		{
			if (allSeats != null)
			{
				int length = allSeats.Length;

				for (int i = 0; i < length; i++)
				{
					allSeats[i].OnUpdate();
				}
			}
		}

		public void AddOnClickListener(UnityAction<EasyKeyCode, int> onClick) { m_OnClick = onClick; }
		/// <summary>
		/// The base does nothing and reports Normal; subclasses move the choice through their
		/// layout.
		/// </summary>
		public virtual EChangeResult ChangeOption(bool restart, EDirection direction) { return EChangeResult.Normal; }
		public virtual void Execute() { }

		public virtual int CheckNextOptionIndex(int index, EDirection dir) { return 0; }

		public bool IsCellActive(int index)
		{
			if (allSeats == null || allSeats.Length == 0)
			{
				return false;
			}

			if (index < 0 || index >= allSeats.Length)
			{
				return false;
			}

			return SeatOperability(allSeats[index]);
		}

		private bool SeatOperability(ISeat seat)
		{
			if (seat == null)
			{
				return false;
			}

			// A seat counts only when it is active and either enabled or the menu allows focusing
			// disabled seats; an active but disabled seat is skipped unless IsDisableFocus is
			// true.
			return seat.isActive && (seat.isEnable || IsDisableFocus());
		}

		public void SetCellContent<T>(int index, T content) where T : IContent
		{
			if (allSeats == null || index < 0 || index >= allSeats.Length)
			{
				return;
			}

			allSeats[index].SetCellContent(content);
		}

		public void SetCellsContent<T>(List<T> contents) where T : IContent
		{
			if (contents == null || allSeats == null)
			{
				return;
			}

			// Stops at the shorter of the two lists, so extra contents are ignored and extra seats
			// keep their old content.
			for (int i = 0; i < allSeats.Length && i < contents.Count; i++)
			{
				allSeats[i].SetCellContent(contents[i]);
			}
		}

		public void ClearCells()
		{
			ClearAllCells();
		}

		/// <summary>
		/// isFocus applies only to the chosen seat; every other seat is always unfocused.
		/// </summary>
		public void ResetToFirstOption(bool isFocus = true)
		{
			if (allSeats == null || allSeats.Length == 0)
			{
				return;
			}

			// 先找到第一个可用的选项的下标
			int firstOptionIndex = FindFirstOption();
			// FindFirstOption da -1 solo sin asientos; el límite deja el índice dentro del arreglo.
			firstOptionIndex = Mathematic.Clamp(firstOptionIndex, 0, allSeats.Length - 1);
			// 如果该选项不可用则寻找下一个可用的选项
			if (!SeatOperability(allSeats[firstOptionIndex]))
			{
				// Sin ninguna opción usable esta búsqueda da la primera (0), que queda como foco.
				firstOptionIndex = FindFirstOption();
			}

			// 定焦回调
			OnFocused(firstOptionIndex);

			// 记录选中状态的选项下标
			m_Choosed = firstOptionIndex;

			// 将选中状态的选项设置为焦点格、显示格。
			for (int i = 0; i < allSeats.Length; i++)
			{
				if (allSeats[i] == null)
				{
					continue;
				}

				// Matches on the seat's own seatIndex rather than its array position; moving it to
				// sibling index int.MaxValue makes it the last child, drawn above the others.
				if (allSeats[i].seatIndex == firstOptionIndex)
				{
					// 置顶
					allSeats[i].SetSiblingIndex(int.MaxValue);
					// 设置为焦点格
					allSeats[i].SetFocus(isFocus);
					// 找到了
					break;
				}
			}

			// 将其他格设置为非焦点格。
			for (int i = 0; i < allSeats.Length; i++)
			{
				if (allSeats[i] == null)
				{
					continue;
				}

				// Runs as a separate pass after the match, so exactly the seats that do not carry
				// the chosen seatIndex lose focus.
				if (allSeats[i].seatIndex != firstOptionIndex)
				{
					// 设置为非焦点格
					allSeats[i].SetFocus(false);
				}
			}
		}

		/// <summary>
		/// 寻找第一个可用的选项的下标
		/// </summary>
		/// <returns></returns>
		private int FindFirstOption()
		{
			if (allSeats == null || allSeats.Length == 0)
			{
				return -1;
			}

			// 查询第一个可用选项
			int firstOptionIndex = 0;
			// Linear scan from the start; with seats [inactive, active and disabled without
			// disable-focus, usable] it stops at 2.
			while (firstOptionIndex < allSeats.Length && !SeatOperability(allSeats[firstOptionIndex]))
			{
				firstOptionIndex++;
			}

			// Sin ninguna opción usable se queda la primera.
			return firstOptionIndex < allSeats.Length ? firstOptionIndex : 0;
		}

		public int SetFocus()
		{
			// Refocuses the stored choice, which Defocus leaves untouched.
			return SetFocus(m_Choosed);
		}

		/// <summary>
		/// Returns the index actually focused after clamping and fallback, or -1 when there are no
		/// seats.
		/// </summary>
		public int SetFocus(int index)
		{
			if (allSeats == null || allSeats.Length == 0)
			{
				return -1;
			}

			// 越界检查并且强制选中一个有效选项
			index = Mathematic.Clamp(index, 0, allSeats.Length - 1);
			// The fallback returns 0 when nothing is usable, so an inoperable seat can still end
			// up focused.
			if (!SeatOperability(allSeats[index]))
			{
				index = FindFirstOption();
			}

			// 定焦回调
			OnFocused(index);

			// 记录选中状态的选项下标
			m_Choosed = index;

			// 将选中状态的选项设置为焦点格、显示格。
			for (int i = 0; i < allSeats.Length; i++)
			{
				if (allSeats[i] == null)
				{
					continue;
				}

				if (allSeats[i].seatIndex == index)
				{
					// 置顶
					allSeats[i].SetSiblingIndex(int.MaxValue);
					// 设置为焦点格
					allSeats[i].SetFocus(true);
					// 找到了
					break;
				}
			}

			// 将其他格设置为非焦点格。
			for (int i = 0; i < allSeats.Length; i++)
			{
				if (allSeats[i] == null)
				{
					continue;
				}

				if (allSeats[i].seatIndex != index)
				{
					// 设置为非焦点格
					allSeats[i].SetFocus(false);
				}
			}

			return index;
		}

		/// <summary>
		/// Clears focus on every seat but keeps m_Choosed, so SetFocus() can restore the same
		/// choice later.
		/// </summary>
		public void Defocus()
		{
			if (allSeats == null)
			{
				return;
			}

			for (int i = 0; i < allSeats.Length; i++)
			{
				if (allSeats[i] != null)
				{
					allSeats[i].SetFocus(false);
				}
			}
		}

		public void SetCellDisplay(int index, bool isShowing)
		{
			if (allSeats == null || allSeats.Length == 0)
			{
				return;
			}

			if (index < 0 || index >= allSeats.Length)
			{
				return;
			}

			allSeats[index].SetAcvive(isShowing);
		}

		public void SetCellEnable(int index, bool enable)
		{
			if (allSeats == null || allSeats.Length == 0)
			{
				return;
			}

			if (index < 0 || index >= allSeats.Length)
			{
				return;
			}

			allSeats[index].SetEnable(enable);
		}

		/// <summary>
		/// Focus is set before the listener runs, so the listener sees the clicked cell as choosed.
		/// </summary>
		protected virtual void OnClickCell(int index, EasyKeyCode key, IClick.EClickMode mode, int parameter)
		{
			if (!IsOperaing())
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

		/// <summary>
		/// Called before m_Choosed is updated; overrides can compare m_Choosed (old) with
		/// focusIndex (new).
		/// </summary>
		protected virtual void OnFocused(int focusIndex)
		{
		}

		/// <summary>
		/// Menu-specific queries that the subclasses answer by forwarding to their menu component.
		/// </summary>
		protected abstract bool IsOperaing();
		protected abstract IClick.EClickMode GetSpecifiedDrivenMode();
		protected abstract void ClearAllCells();
		protected abstract bool IsDisableFocus();
		public abstract Transform FindParentOfCells(GetCellInstanceParentDelegate getCellInstanceParentMethod);
	}
}
