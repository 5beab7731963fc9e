/*
 * The grid's right edge is centred vertically on the anchor: the code shifts left by the full
 * width and centres vertically. For example, 3×2 cells of 100×50 give (-300+50, 25) = (-250, 25).
 */
using UnityEngine;

namespace UnityEngine.UI.Menu{
	/// <summary>
	/// 右中
	/// </summary>
	/// <remarks>
	/// 排布方向：左-下
	/// </remarks>
	public class Anchor_MiddleRight : IAnchor {
		public override Vector2 GetStandardPosition(ILayoutNeatRect layout, int cellTotalCount, int parallelCount, Vector2 cellSize)
		{
			float totalWidth = layout.GetTotalHorizontalCount(cellTotalCount, parallelCount) * cellSize.x;
			float totalHeight = layout.GetTotalVerticalCount(cellTotalCount, parallelCount) * cellSize.y;
			return new Vector2 (-totalWidth,0) + new Vector2(cellSize.x,totalHeight - cellSize.y)*0.5f;
		}
	}
}
