/*
 * The anchor is the grid's lower-left corner, so no width is needed. For example, 2 rows of 100×50
 * cells give (50, 100-25) = (50, 75).
 */
using UnityEngine;

namespace UnityEngine.UI.Menu{
	/// <summary>
	/// 左下
	/// </summary>
	/// <remarks>
	/// 排布方向：右-上
	/// </remarks>
	public class Anchor_LowerLeft : IAnchor {
		public override Vector2 GetStandardPosition(ILayoutNeatRect layout, int cellTotalCount, int parallelCount, Vector2 cellSize)
		{
			float totalHeight = layout.GetTotalVerticalCount(cellTotalCount, parallelCount) * cellSize.y;
			return new Vector2 (0,totalHeight) + new Vector2(cellSize.x,-cellSize.y)*0.5f;
		}
	}
}
