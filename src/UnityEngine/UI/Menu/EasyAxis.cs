using UnityEngine;

namespace UnityEngine.UI.Menu
{
    /// <summary>
    /// A whole axis, named by the code of its positive half (Right or Up), which EasyInput looks up
    /// in the pad tables; Y is always X + 3.
    /// </summary>
    public enum EasyAxis
    {
        DPadX = EasyKeyCode.DPadRight,
        DPadY = EasyKeyCode.DPadUp,
        LeftStickX = EasyKeyCode.LeftStickRight,
        LeftStickY = EasyKeyCode.LeftStickUp,
        RightStickX = EasyKeyCode.RightStickRight,
        RightStickY = EasyKeyCode.RightStickUp,
    }
}
