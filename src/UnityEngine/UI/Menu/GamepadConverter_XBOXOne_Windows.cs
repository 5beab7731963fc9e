/*
 * Two concrete converters that supply the base class with platform filters, gamepad names and
 * EasyKeyCode-to-ButtonData tables, one for Windows and one for Xbox One platforms. Neither class
 * has behaviour of its own. IGamepadConverter.GetConverter creates every concrete subclass through
 * reflection and keeps the first whose platform list and gamepad names both match. Callers then
 * look buttons up through Convert. Face, shoulder, stick-click and centre buttons map to joystick
 * key codes, while triggers, D-pad and stick directions map to axis numbers.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UnityEngine.UI.Menu
{
    /// <summary>
    /// Chosen only when the platform string contains WINDOWS and the reported gamepad name equals
    /// the single entry of m_GamepadNames, ignoring case. m_GamepadContains stays null, so no
    /// partial name match is tried.
    /// </summary>
    public class GamepadConverter_XBOXOne_Windows : IGamepadConverter
    {
        /// <summary>
        /// Must stay parameterless: GetConverter passes no constructor arguments to
        /// Activator.CreateInstance, so a constructor that needed parameters would make the
        /// reflection step throw.
        /// </summary>
        public GamepadConverter_XBOXOne_Windows()
        {
            // Compared by substring after both sides are upper-cased, so any platform string
            // containing WINDOWS qualifies.
            m_SupportingPlatforms = new[] { "Windows" };
            // Compared against the whole reported name, so a name with extra text around it falls
            // through to the next converter or to the unknown one.
            m_GamepadNames = new[] { "Controller (Xbox One For Windows)" };

            // Each stick or D-pad direction pair shares one axis number and differs only by
            // isReverse; for example, LeftStickLeft and LeftStickRight both read axis 0. The two
            // triggers sit on separate axes, 9 and 8. Menu and CenterRight both name button 7, and
            // View and CenterLeft both name button 6. That is allowed because only the values
            // repeat. Repeating an EasyKeyCode key would instead throw ArgumentException when the
            // constructor runs, because a collection initializer calls Add.
            m_ButtonDatas = new Dictionary<EasyKeyCode, ButtonData>
            {
                {EasyKeyCode.ActionRight,        new ButtonData {type = ButtonType.Key, key = KeyCode.JoystickButton1}},
                {EasyKeyCode.ActionDown,         new ButtonData {type = ButtonType.Key, key = KeyCode.JoystickButton0}},
                {EasyKeyCode.ActionLeft,         new ButtonData {type = ButtonType.Key, key = KeyCode.JoystickButton2}},
                {EasyKeyCode.ActionUp,           new ButtonData {type = ButtonType.Key, key = KeyCode.JoystickButton3}},

                {EasyKeyCode.ShoulderTopRight,   new ButtonData {type = ButtonType.Key, key = KeyCode.JoystickButton5}},
                {EasyKeyCode.ShoulderTopLeft,    new ButtonData {type = ButtonType.Key, key = KeyCode.JoystickButton4}},
                {EasyKeyCode.ShoulderBottomRight,new ButtonData {type = ButtonType.Axis, axisNumber = 9, range = 1}},
                {EasyKeyCode.ShoulderBottomLeft, new ButtonData {type = ButtonType.Axis, axisNumber = 8, range = 1}},


                {EasyKeyCode.DPadRight,          new ButtonData {type = ButtonType.Axis, axisNumber = 5, range = 1, isReverse = false }},
                {EasyKeyCode.DPadDown,           new ButtonData {type = ButtonType.Axis, axisNumber = 6, range = 1, isReverse = true  }},
                {EasyKeyCode.DPadLeft,           new ButtonData {type = ButtonType.Axis, axisNumber = 5, range = 1, isReverse = true  }},
                {EasyKeyCode.DPadUp,             new ButtonData {type = ButtonType.Axis, axisNumber = 6, range = 1, isReverse = false }},

                {EasyKeyCode.RightStick,         new ButtonData {type = ButtonType.Key, key = KeyCode.JoystickButton9}},
                {EasyKeyCode.RightStickRight,    new ButtonData {type = ButtonType.Axis, axisNumber = 3, range = 1}},
                {EasyKeyCode.RightStickDown,     new ButtonData {type = ButtonType.Axis, axisNumber = 4, range = 1}},
                {EasyKeyCode.RightStickLeft,     new ButtonData {type = ButtonType.Axis, axisNumber = 3, range = 1, isReverse = true }},
                {EasyKeyCode.RightStickUp,       new ButtonData {type = ButtonType.Axis, axisNumber = 4, range = 1, isReverse = true }},

                {EasyKeyCode.LeftStick,          new ButtonData {type = ButtonType.Key, key = KeyCode.JoystickButton8}},
                {EasyKeyCode.LeftStickRight,     new ButtonData {type = ButtonType.Axis, axisNumber = 0, range = 1}},
                {EasyKeyCode.LeftStickDown,      new ButtonData {type = ButtonType.Axis, axisNumber = 1, range = 1, isReverse = true }},
                {EasyKeyCode.LeftStickLeft,      new ButtonData {type = ButtonType.Axis, axisNumber = 0, range = 1, isReverse = true }},
                {EasyKeyCode.LeftStickUp,        new ButtonData {type = ButtonType.Axis, axisNumber = 1, range = 1}},

                {EasyKeyCode.Menu,               new ButtonData {type = ButtonType.Key, key = KeyCode.JoystickButton7}},
                {EasyKeyCode.View,               new ButtonData {type = ButtonType.Key, key = KeyCode.JoystickButton6}},
                {EasyKeyCode.CenterRight,        new ButtonData {type = ButtonType.Key, key = KeyCode.JoystickButton7}},
                {EasyKeyCode.CenterLeft,         new ButtonData {type = ButtonType.Key, key = KeyCode.JoystickButton6}},
            };
        }
    }

    /// <summary>
    /// Same layout for Xbox One platforms. It is selected when the platform string contains either
    /// listed token and the gamepad name matches exactly, ignoring case.
    /// </summary>
    public class GamepadConverter_XBOXOne_XBOXOne : IGamepadConverter
    {
        /// <summary>
        /// Parameterless for the same reflection reason as the Windows converter.
        /// </summary>
        public GamepadConverter_XBOXOne_XBOXOne()
        {
            m_SupportingPlatforms = new[] {"XBOXONE", "DURANGOOS"};
            // Only this exact name, in any letter case, selects the converter.
            m_GamepadNames = new[] { "Windows.Xbox.Input.Gamepad" };

            // This table differs from the Windows one in two places. First, both triggers read
            // axis 2, with isReverse set on the right one, so one axis is split into two
            // directions. Second, the D-pad vertical reversal is swapped: DPadUp is reversed here,
            // whereas on Windows DPadDown is. Keys not listed fall through to the default
            // ButtonData that Convert returns.
            m_ButtonDatas = new Dictionary<EasyKeyCode, ButtonData>
            {
                {EasyKeyCode.ActionRight,        new ButtonData {type = ButtonType.Key, key = KeyCode.JoystickButton1}},
                {EasyKeyCode.ActionDown,         new ButtonData {type = ButtonType.Key, key = KeyCode.JoystickButton0}},
                {EasyKeyCode.ActionLeft,         new ButtonData {type = ButtonType.Key, key = KeyCode.JoystickButton2}},
                {EasyKeyCode.ActionUp,           new ButtonData {type = ButtonType.Key, key = KeyCode.JoystickButton3}},
                
                {EasyKeyCode.ShoulderTopRight,   new ButtonData {type = ButtonType.Key, key = KeyCode.JoystickButton5}},
                {EasyKeyCode.ShoulderTopLeft,    new ButtonData {type = ButtonType.Key, key = KeyCode.JoystickButton4}},
                {EasyKeyCode.ShoulderBottomRight,new ButtonData {type = ButtonType.Axis, axisNumber = 2, range = 1, isReverse = true}},
                {EasyKeyCode.ShoulderBottomLeft, new ButtonData {type = ButtonType.Axis, axisNumber = 2, range = 1}},

                
                {EasyKeyCode.DPadRight,          new ButtonData {type = ButtonType.Axis, axisNumber = 5, range = 1}},
                {EasyKeyCode.DPadDown,           new ButtonData {type = ButtonType.Axis, axisNumber = 6, range = 1 }},
                {EasyKeyCode.DPadLeft,           new ButtonData {type = ButtonType.Axis, axisNumber = 5, range = 1, isReverse = true }},
                {EasyKeyCode.DPadUp,             new ButtonData {type = ButtonType.Axis, axisNumber = 6, range = 1, isReverse = true }},

                {EasyKeyCode.RightStick,         new ButtonData {type = ButtonType.Key, key = KeyCode.JoystickButton9}},
                {EasyKeyCode.RightStickRight,    new ButtonData {type = ButtonType.Axis, axisNumber = 3, range = 1}},
                {EasyKeyCode.RightStickDown,     new ButtonData {type = ButtonType.Axis, axisNumber = 4, range = 1}},
                {EasyKeyCode.RightStickLeft,     new ButtonData {type = ButtonType.Axis, axisNumber = 3, range = 1, isReverse = true}},
                {EasyKeyCode.RightStickUp,       new ButtonData {type = ButtonType.Axis, axisNumber = 4, range = 1, isReverse = true}},

                {EasyKeyCode.LeftStick,          new ButtonData {type = ButtonType.Key, key = KeyCode.JoystickButton8}},
                {EasyKeyCode.LeftStickRight,     new ButtonData {type = ButtonType.Axis, axisNumber = 0, range = 1}},
                {EasyKeyCode.LeftStickDown,      new ButtonData {type = ButtonType.Axis, axisNumber = 1, range = 1, isReverse = true}},
                {EasyKeyCode.LeftStickLeft,      new ButtonData {type = ButtonType.Axis, axisNumber = 0, range = 1, isReverse = true}},
                {EasyKeyCode.LeftStickUp,        new ButtonData {type = ButtonType.Axis, axisNumber = 1, range = 1}},

                {EasyKeyCode.Menu,               new ButtonData {type = ButtonType.Key, key = KeyCode.JoystickButton7}},
                {EasyKeyCode.View,               new ButtonData {type = ButtonType.Key, key = KeyCode.JoystickButton6}},
                {EasyKeyCode.CenterRight,        new ButtonData {type = ButtonType.Key, key = KeyCode.JoystickButton7}},
                {EasyKeyCode.CenterLeft,         new ButtonData {type = ButtonType.Key, key = KeyCode.JoystickButton6}},
            };
        }
    }
}
