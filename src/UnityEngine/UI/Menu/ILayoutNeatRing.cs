/*
 * Abstract base for ring layouts. GetNeatRing picks the horizontal or vertical ring from the
 * menu's operaDirection, and the abstract members place the first item, rotate positions about the
 * centre, advance the ring angle and map a drag to a direction.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UnityEngine.UI.Menu
{
    public abstract class ILayoutNeatRing : ILayoutNeat
    {
        #region Constructor.
        public ILayoutNeatRing(IMenuNeat menu, ILogistics logistics)
            : base(menu, logistics)
        {
        }
        #endregion
        
        #region Static methods.
        public static ILayoutNeatRing GetNeatRing(IMenuNeat menu, ILogistics logistics)
        {
            // Values other than Vertical fall through to the horizontal ring.
            switch (menu.operaDirection)
            {
                case IMenuNeat.ELayoutMode.Vertical:
                    return new LayoutNeatRing_Vertical(menu, logistics);
                case IMenuNeat.ELayoutMode.Horizontal:
                default:
                    return new LayoutNeatRing_Horizontal(menu, logistics);
            }
        }
        #endregion


        #region Common methods.
        public abstract Vector2 GetFirstPosition(Vector2 center, float radius);

        public abstract Vector3 RotateHandler(Vector3 initPosition, Vector3 center, Vector3 rotation);

        public abstract float GetCorrectionAngle(EDirection dir, float currAngle, float eachAngle);

        public abstract EDirection DragRing(bool isClockwise);
        #endregion
    }
}
