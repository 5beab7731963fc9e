/*
 * The grid is centred on the anchor, so each axis halves the gap between one cell and the whole
 * block. For example, 3×2 cells of 100×50 give ((-300+100)/2, (100-50)/2) = (-100, 25).
 */
using UnityEngine;

namespace UnityEngine.UI.Menu{
	/// <summary>
	/// 中心
	/// </summary>
	/// <remarks>
	/// 排布方向：右-下
	/// </remarks>
	public class Anchor_MiddleCenter : IAnchor {
		public override Vector2 GetStandardPosition(ILayoutNeatRect layout, int cellTotalCount, int parallelCount, Vector2 cellSize)
		{
			float totalWidth = layout.GetTotalHorizontalCount(cellTotalCount, parallelCount) * cellSize.x;
			float totalHeight = layout.GetTotalVerticalCount(cellTotalCount, parallelCount) * cellSize.y;
			return new Vector2 (-totalWidth + cellSize.x,totalHeight - cellSize.y)*0.5f;
		}
	}
}
