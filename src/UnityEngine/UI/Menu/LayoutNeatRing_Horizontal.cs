/*
 * Lays menu items out on a ring in a horizontal or vertical orientation. Along the ring's axis,
 * steps move by parallelCount and always wrap, while across it they move by 1 and never wrap.
 * Initialize writes matching modes into the menu's cycle fields, but ChangeOption passes the modes
 * as literals, so it ignores those fields. The other methods place the first item, rotate points
 * about the centre in an order fixed for each orientation, advance the ring angle by one step per
 * move and map a drag to a direction.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UnityEngine.UI.Menu
{
    public class LayoutNeatRing_Horizontal : ILayoutNeatRing
    {
        public LayoutNeatRing_Horizontal(IMenuNeat menu, ILogistics logistics)
            : base (menu, logistics)
        {
        }

        #region Events
        public override void Initialize()
        {
            base.Initialize();

            // The modes are written into the menu so that other readers of
            // horizontalCycle/verticalCycle see the same behaviour that ChangeOption uses.
            m_Menu.horizontalCycle = ECycleMode.Always;
            m_Menu.verticalCycle = ECycleMode.None;
        }
        #endregion


        #region Layout logic.
        /// <summary>
        /// Layout to view.
        /// </summary>
        public override EChangeResult ChangeOption(ref int currIndex, bool restart, EDirection dir)
        {
            switch (dir)
            {
                case EDirection.Up:
                    return StepBack(ref currIndex, restart, ECycleMode.None);

                case EDirection.Down:
                    return StepForward(ref currIndex, restart, ECycleMode.None);

                case EDirection.Left:
                    // Left/Right move by parallelCount with Always, so stepping past either end
                    // wraps around the ring.
                    return StepBackColumn(ref currIndex, restart, ECycleMode.Always);

                case EDirection.Right:
                    return StepForwardColumn(ref currIndex, restart, ECycleMode.Always);
            }
            return EChangeResult.Normal;
        }

        public override Vector2 GetFirstPosition(Vector2 center, float radius)
        {
            // The first item sits one radius above the centre, on +y.
            return center + new Vector2(0, radius);
        }

        public override Vector3 RotateHandler(Vector3 initPosition, Vector3 center, Vector3 rotation)
        {
            // Rotation about Y is applied before rotation about X. Because rotations do not
            // commute, swapping these two lines changes the resulting positions.
            initPosition = Mathematic.AroundPointWithYRotation(initPosition, center, rotation.y);
            initPosition = Mathematic.AroundPointWithXRotation(initPosition, center, rotation.x);
            return initPosition;
        }

        public override float GetCorrectionAngle(EDirection dir, float currAngle, float eachAngle)
        {
            switch (dir)
            {
                case EDirection.Right:
                    // Each Right step adds one item's angle and each Left step subtracts it. For
                    // example, 30 with eachAngle 45 becomes 75. Up/Down leave the angle unchanged.
                    currAngle += eachAngle;
                break;

                case EDirection.Left:
                    currAngle -= eachAngle;
                break;
            }

            return currAngle;
        }

        public override EDirection DragRing(bool isClockwise)
        {
            // A clockwise drag maps to Left and a counter-clockwise drag maps to Right.
            return isClockwise ? EDirection.Left : EDirection.Right;
        }
        #endregion
    }



    public class LayoutNeatRing_Vertical : ILayoutNeatRing
    {
        public LayoutNeatRing_Vertical(IMenuNeat menu, ILogistics logistics)
            : base (menu, logistics)
        {
        }

        #region Events
        public override void Initialize()
        {
            base.Initialize();

            // This is the transpose of the horizontal ring: Up/Down wrap and Left/Right stop.
            m_Menu.horizontalCycle = ECycleMode.None;
            m_Menu.verticalCycle = ECycleMode.Always;
        }
        #endregion
        
        #region Layout logic.
        /// <summary>
        /// Layout to view.
        /// </summary>
        public override EChangeResult ChangeOption(ref int currIndex, bool restart, EDirection dir)
        {
            switch (dir)
            {
                case EDirection.Left:
                    return StepBack(ref currIndex, restart, ECycleMode.None);

                case EDirection.Right:
                    return StepForward(ref currIndex, restart, ECycleMode.None);

                case EDirection.Up:
                    return StepBackColumn(ref currIndex, restart, ECycleMode.Always);

                case EDirection.Down:
                    return StepForwardColumn(ref currIndex, restart, ECycleMode.Always);
            }
            return EChangeResult.Normal;
        }

        
        public override Vector2 GetFirstPosition(Vector2 center, float radius)
        {
            // The first item sits one radius to the right of the centre, on +x.
            return center + new Vector2(radius, 0);
        }

        public override Vector3 RotateHandler(Vector3 initPosition, Vector3 center, Vector3 rotation)
        {
            // Here X is applied before Y, the reverse of the horizontal ring.
            initPosition = Mathematic.AroundPointWithXRotation(initPosition, center, rotation.x);
            initPosition = Mathematic.AroundPointWithYRotation(initPosition, center, rotation.y);
            return initPosition;
        }

        public override float GetCorrectionAngle(EDirection dir, float currAngle, float eachAngle)
        {
            switch (dir)
            {
                case EDirection.Up:
                    // Up subtracts one step angle and Down adds one. Left/Right leave the angle
                    // unchanged.
                    currAngle -= eachAngle;
                break;

                case EDirection.Down:
                    currAngle += eachAngle;
                break;
            }

            return currAngle;
        }
        
        public override EDirection DragRing(bool isClockwise)
        {
            // A clockwise drag maps to Up and a counter-clockwise drag maps to Down.
            return isClockwise ? EDirection.Up : EDirection.Down;
        }
        #endregion
    }
}
