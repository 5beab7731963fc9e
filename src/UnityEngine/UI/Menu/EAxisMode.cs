using UnityEngine;

namespace UnityEngine.UI.Menu
{
    /// <summary>
    /// Which gamepad axes move a menu.
    /// </summary>
    public enum EAxisMode
    {
        Both,
        OnlyDpad,
        OnlyLeftStick,
    }
}
