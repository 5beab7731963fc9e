/*
 * The grid's left edge is centred vertically on the anchor, so no width is needed. For example, 2
 * rows of 100×50 cells give (50, (100-50)/2) = (50, 25).
 */
using UnityEngine;

namespace UnityEngine.UI.Menu{
	/// <summary>
	/// 左中
	/// </summary>
	/// <remarks>
	/// 排布方向：右-下
	/// </remarks>
	public class Anchor_MiddleLeft : IAnchor {
		public override Vector2 GetStandardPosition(ILayoutNeatRect layout, int cellTotalCount, int parallelCount, Vector2 cellSize)
		{
			float totalHeight = layout.GetTotalVerticalCount(cellTotalCount, parallelCount) * cellSize.y;
			return new Vector2 (cellSize.x,totalHeight - cellSize.y)*0.5f;
		}
	}
}
