using UnityEngine;

namespace UnityEngine.UI.Menu
{
    /// <summary>
    /// How a pad reports one EasyKeyCode: a joystick button, half of an axis, or both. None marks
    /// a code the pad does not have.
    /// </summary>
    public enum ButtonType
    {
        None,
        Key,
        Axis,
        Both,
    }
}
