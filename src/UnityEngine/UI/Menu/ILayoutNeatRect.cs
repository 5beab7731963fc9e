/*
 * Abstract base for rectangular grid layouts. GetNeatRect picks the horizontal or vertical
 * implementation from the menu's operaDirection. The abstract members convert between a linear
 * index and horizontal/vertical coordinates, give the grid's extent, size the content, and shift
 * indices by pages.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UnityEngine.UI.Menu
{
    public abstract class ILayoutNeatRect : ILayoutNeat
    {
        #region Constructor.
        public ILayoutNeatRect(IMenuNeat menu, ILogistics logistics)
            : base(menu, logistics)
        {
        }
        #endregion
        
        #region Static methods.
        public static ILayoutNeatRect GetNeatRect(IMenuNeat menu, ILogistics logistics)
        {
            // Any direction other than Vertical, including unlisted values, yields the horizontal
            // layout.
            switch (menu.operaDirection)
            {
                case IMenuNeat.ELayoutMode.Vertical:
                    return new LayoutNeatRect_Vertical(menu, logistics);
                case IMenuNeat.ELayoutMode.Horizontal:
                default:
                    return new LayoutNeatRect_Horizontal(menu, logistics);
            }
        }

        public abstract Vector2 GetContentTotalSize(Vector2 cellSize, int realRowCount, RectOffset padding, int columnCount);
        #endregion

        #region Common methods.
        public abstract int GetTotalHorizontalCount();

        public abstract int GetTotalVerticalCount();

        public abstract int GetTotalHorizontalCount(int cellTotalCount, int parallelCount);

        public abstract int GetTotalVerticalCount(int cellTotalCount, int parallelCount);
    
        public abstract int Index2Horizontal(int index);

        public abstract int Index2Vertical(int index);

        public abstract int HV2Index(int horizontal, int vertical);

        /// <summary>
        /// Implementations subtract whole pages and lines from the index, using their cached
        /// totals.
        /// </summary>
        public abstract int CorrectIndexByPage(int index, int pageW, int pageH);
        #endregion
    }
}
