/*
 * The anchor is the grid's upper-left corner, so the code only moves half a cell right and down.
 * It reads no counts.
 */
using UnityEngine;

namespace UnityEngine.UI.Menu{
	/// <summary>
	/// 左上
	/// </summary>
	/// <remarks>
	/// 排布方向：右-下
	/// </remarks>
	public class Anchor_UpperLeft : IAnchor {
		public override Vector2 GetStandardPosition(ILayoutNeatRect layout, int cellTotalCount, int parallelCount, Vector2 cellSize)
		{
			return new Vector2 (cellSize.x,-cellSize.y)*0.5f;
		}
	}
}
