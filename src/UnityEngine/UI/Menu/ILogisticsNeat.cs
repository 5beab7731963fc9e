/*
 * Adds delegate types for supplying and recycling cells and a drag-listener hook, and extends
 * focusing so that every focus change also recomputes each seat's distance from the focused seat.
 */
using UnityEngine.Events;

namespace UnityEngine.UI.Menu
{
	public abstract class ILogisticsNeat : ILogistics
	{
		public delegate ICell GetCellDelegate(int count);
		public delegate void RecycleCellDelegate(ICell cell);

		public virtual void AddOnDragListener(UnityAction<Vector2> delta) { }

		protected override void OnFocused(int focusIndex)
		{
			base.OnFocused(focusIndex);
			RecalculateFocusDistance(focusIndex);
		}

		protected abstract void RecalculateFocusDistance(int focusIndex);
	}
}
