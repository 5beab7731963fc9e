/*
 * The grid's top edge is centred on the anchor, so no height is needed. For example, 3 columns of
 * 100×50 cells give ((-300+100)/2, -25) = (-100, -25).
 */
using UnityEngine;

namespace UnityEngine.UI.Menu{
	/// <summary>
	/// 上中
	/// </summary>
	/// <remarks>
	/// 排布方向：右-下
	/// </remarks>
	public class Anchor_UpperCenter : IAnchor {
		public override Vector2 GetStandardPosition(ILayoutNeatRect layout, int cellTotalCount, int parallelCount, Vector2 cellSize)
		{
			float totalWidth = layout.GetTotalHorizontalCount(cellTotalCount, parallelCount) * cellSize.x;
			return new Vector2 (-totalWidth + cellSize.x,-cellSize.y)*0.5f;
		}
	}
}
