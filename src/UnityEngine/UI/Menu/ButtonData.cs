using UnityEngine;

namespace UnityEngine.UI.Menu
{
    /// <summary>
    /// Where a pad reports one EasyKeyCode: a joystick button (key), or the half of axis
    /// axisNumber on the side given by isReverse, resting at normalValue and travelling range.
    /// </summary>
    public class ButtonData
    {
        public ButtonType type;
        public KeyCode key;
        public int axisNumber;
        public bool isReverse;
        public float normalValue;
        public float range = 1f;
    }
}
