/*
 * The anchor is the grid's lower-right corner: the code shifts left by the full width and up by
 * the full height, then half a cell inward. For example, 3×2 cells of 100×50 give (-300+50,
 * 100-25) = (-250, 75).
 */
using UnityEngine;

namespace UnityEngine.UI.Menu{
	/// <summary>
	/// 右下
	/// </summary>
	/// <remarks>
	/// 排布方向：左-上
	/// </remarks>
	public class Anchor_LowerRight : IAnchor {
		public override Vector2 GetStandardPosition(ILayoutNeatRect layout, int cellTotalCount, int parallelCount, Vector2 cellSize)
		{
			float totalWidth = layout.GetTotalHorizontalCount(cellTotalCount, parallelCount) * cellSize.x;
			float totalHeight = layout.GetTotalVerticalCount(cellTotalCount, parallelCount) * cellSize.y;
			return new Vector2 (-totalWidth,totalHeight) + new Vector2(cellSize.x,-cellSize.y)*0.5f;
		}
	}
}
