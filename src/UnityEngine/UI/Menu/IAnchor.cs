/*
 * Base class for the nine cell-anchor strategies. Each subclass turns the layout's horizontal and
 * vertical counts (worked out from cellTotalCount and parallelCount) and the cell size into the
 * offset of the grid's upper-left cell centre. GetAnchor maps a RectMenu.ECellAnchor value to a
 * new instance and returns null for any value it does not list.
 */
using UnityEngine;

namespace UnityEngine.UI.Menu{
	public abstract class IAnchor{
		public abstract Vector2 GetStandardPosition(ILayoutNeatRect layout,int cellTotalCount,int parallelCount,Vector2 cellSize);

		public static IAnchor GetAnchor(RectMenu.ECellAnchor anchor) {
			switch (anchor) {
				case RectMenu.ECellAnchor.UpperLeft:return new Anchor_UpperLeft();
				case RectMenu.ECellAnchor.UpperCenter:return new Anchor_UpperCenter();
				case RectMenu.ECellAnchor.UpperRight:return new Anchor_UpperRight();
				case RectMenu.ECellAnchor.MiddleLeft:return new Anchor_MiddleLeft();
				case RectMenu.ECellAnchor.MiddleCenter:return new Anchor_MiddleCenter();
				case RectMenu.ECellAnchor.MiddleRight:return new Anchor_MiddleRight();
				case RectMenu.ECellAnchor.LowerLeft:return new Anchor_LowerLeft();
				case RectMenu.ECellAnchor.LowerCenter:return new Anchor_LowerCenter();
				case RectMenu.ECellAnchor.LowerRight:return new Anchor_LowerRight();
			}
			return null;
		}
	}
}
