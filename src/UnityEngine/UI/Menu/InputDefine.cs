/*
 * Builds reserved axis names; for example, axis 3 on joystick 1 gives iMenu_Axis_Reserved_3_1.
 */
using UnityEngine;

namespace UnityEngine.UI.Menu
{
    public class InputDefine
    {
        public const string AXIS_NAME = "iMenu_Axis_Reserved_";

        public static string GetAxisName(int axis, int joystickNumber)
        {
            return AXIS_NAME + axis + "_" + joystickNumber;
        }
    }
}
