/*
 * The anchor is the grid's upper-right corner: the code shifts left by the full width, then half a
 * cell inward and down. For example, 3 columns of 100×50 give (-250, -25).
 */
using UnityEngine;

namespace UnityEngine.UI.Menu{
	/// <summary>
	/// 右上
	/// </summary>
	/// <remarks>
	/// 排布方向：左-下
	/// </remarks>
	public class Anchor_UpperRight : IAnchor {
		public override Vector2 GetStandardPosition(ILayoutNeatRect layout, int cellTotalCount, int parallelCount, Vector2 cellSize)
		{
			float totalWidth = layout.GetTotalHorizontalCount(cellTotalCount, parallelCount) * cellSize.x;
			return new Vector2 (-totalWidth,0) + new Vector2(cellSize.x,-cellSize.y)*0.5f;
		}
	}
}
