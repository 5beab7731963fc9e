using UnityEngine;

namespace UnityEngine.UI.Menu
{
    /// <summary>
    /// One code for every key and gamepad button. Keyboard and mouse codes carry Unity's KeyCode
    /// numbers, so EasyInput casts them straight to KeyCode. Gamepad codes start at 5000 with no
    /// gaps: the 14 buttons GamePad indexes come first (key - 5000), and each stick or d-pad group
    /// runs Right, Down, Left, Up. Home and Menu are gamepad buttons here.
    /// </summary>
    public enum EasyKeyCode
    {
        None = 0,
        Backspace = 8,
        Return = 13,
        Delete = 127,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadEnter = 271,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        Mouse0 = 323, Mouse1, Mouse2,

        ActionRight = 5000, ActionDown, ActionLeft, ActionUp,
        ShoulderTopRight, ShoulderTopLeft, ShoulderBottomRight, ShoulderBottomLeft,
        RightStick, LeftStick, CenterRight, CenterLeft, System, TouchPad,
        DPadRight, DPadDown, DPadLeft, DPadUp,
        LeftStickRight, LeftStickDown, LeftStickLeft, LeftStickUp,
        RightStickRight, RightStickDown, RightStickLeft, RightStickUp,
        Start, Back, Select, Options, Share, Home, Menu, View,
    }
}
