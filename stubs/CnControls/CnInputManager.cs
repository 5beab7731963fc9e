// Stand-in for CnControls (on-screen joystick kit): CnInputManager reads the same axes and buttons as Unity's
// Input, from the state the host sets.
namespace CnControls
{
    public static partial class CnInputManager
    {
        public static float GetAxis(string axisName) => UnityEngine.Input.GetAxis(axisName);
        public static bool GetButton(string buttonName) => UnityEngine.Input.GetButton(buttonName);
    }
}
