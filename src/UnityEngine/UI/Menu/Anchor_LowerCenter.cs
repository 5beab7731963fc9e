/*
 * Puts the upper-left cell's centre for a grid whose bottom edge is centred on the anchor. For
 * example, 3 columns by 2 rows of 100×50 cells give W=300 and H=100, so the result is (-100, 75).
 */
using UnityEngine;

namespace UnityEngine.UI.Menu{
	/// <summary>
	/// 下中
	/// </summary>
	/// <remarks>
	/// 排布方向：右-上
	/// </remarks>
	public class Anchor_LowerCenter : IAnchor {
		public override Vector2 GetStandardPosition(ILayoutNeatRect layout, int cellTotalCount, int parallelCount, Vector2 cellSize)
		{
			float totalWidth = layout.GetTotalHorizontalCount(cellTotalCount, parallelCount) * cellSize.x;
			float totalHeight = layout.GetTotalVerticalCount(cellTotalCount, parallelCount) * cellSize.y;
			return new Vector2 (0,totalHeight) + new Vector2(-totalWidth + cellSize.x,-cellSize.y)*0.5f;
		}
	}
}
