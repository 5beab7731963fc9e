using UnityEngine;

namespace UnityEngine.UI.Menu
{
    /// <summary>
    /// A stick or d-pad read as X and Y together; the value is its X axis.
    /// </summary>
    public enum EasyQuadrant
    {
        DPad = EasyAxis.DPadX,
        LeftStick = EasyAxis.LeftStickX,
        RightStick = EasyAxis.RightStickX,
    }
}
