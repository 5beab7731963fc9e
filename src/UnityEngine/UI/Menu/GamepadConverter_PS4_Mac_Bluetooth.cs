/*
 * Holds the OS X mapping for a controller that reports the name "Unknown Wireless Controller". The
 * constructor fills the same three inherited fields as the other converters. The button table
 * matches the wired OS X Sony table entry for entry; only m_GamepadNames differs. A change to
 * either table has to be copied to the other to keep them matching.
 */
namespace UnityEngine.UI.Menu {

	public class GamepadConverter_PS4_Mac_Bluetooth : IGamepadConverter {
		public GamepadConverter_PS4_Mac_Bluetooth()  {
			m_SupportingPlatforms = new string[] { "OS X" };

			m_GamepadNames = new string[] { "Unknown Wireless Controller" };

			// Each instance gets a fresh dictionary. A duplicated EasyKeyCode among the Add calls
			// would throw ArgumentException at construction.
			m_ButtonDatas = new System.Collections.Generic.Dictionary<EasyKeyCode, ButtonData> ();

			m_ButtonDatas.Add (EasyKeyCode.ActionRight, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton2 });
			m_ButtonDatas.Add (EasyKeyCode.ActionDown, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton1 });
			m_ButtonDatas.Add (EasyKeyCode.ActionLeft, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton0 });
			m_ButtonDatas.Add (EasyKeyCode.ActionUp, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton3 });
			m_ButtonDatas.Add (EasyKeyCode.ShoulderTopRight, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton5 });
			m_ButtonDatas.Add (EasyKeyCode.ShoulderTopLeft, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton4 });
			// The triggers are ButtonType.Both entries: button 7 with axis 5 on the right, and
			// button 6 with axis 4 on the left. Both use normalValue -1 and range 2, whereas the
			// D-pad and sticks use range 1 with no normalValue.
			m_ButtonDatas.Add (EasyKeyCode.ShoulderBottomRight, new ButtonData { type = ButtonType.Both, key = KeyCode.JoystickButton7, axisNumber = 5, normalValue = -1, range = 2, isReverse = false });
			m_ButtonDatas.Add (EasyKeyCode.ShoulderBottomLeft, new ButtonData { type = ButtonType.Both, key = KeyCode.JoystickButton6, axisNumber = 4, normalValue = -1, range = 2, isReverse = false });
			// Axes 6 and 7 each serve a D-pad direction pair. isReverse selects Left on axis 6 and
			// Up on axis 7.
			m_ButtonDatas.Add (EasyKeyCode.DPadRight, new ButtonData { type = ButtonType.Axis, axisNumber = 6, range = 1 });
			m_ButtonDatas.Add (EasyKeyCode.DPadDown, new ButtonData { type = ButtonType.Axis, axisNumber = 7, range = 1 });
			m_ButtonDatas.Add (EasyKeyCode.DPadLeft, new ButtonData { type = ButtonType.Axis, axisNumber = 6, range = 1, isReverse = true });
			m_ButtonDatas.Add (EasyKeyCode.DPadUp, new ButtonData { type = ButtonType.Axis, axisNumber = 7, range = 1, isReverse = true });
			m_ButtonDatas.Add (EasyKeyCode.RightStick, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton11 });
			// The right stick takes axes 2 and 3, clear of the trigger axes 4 and 5.
			m_ButtonDatas.Add (EasyKeyCode.RightStickRight, new ButtonData { type = ButtonType.Axis, axisNumber = 2, range = 1 });
			m_ButtonDatas.Add (EasyKeyCode.RightStickDown, new ButtonData { type = ButtonType.Axis, axisNumber = 3, range = 1 });
			m_ButtonDatas.Add (EasyKeyCode.RightStickLeft, new ButtonData { type = ButtonType.Axis, axisNumber = 2, range = 1, isReverse = true });
			m_ButtonDatas.Add (EasyKeyCode.RightStickUp, new ButtonData { type = ButtonType.Axis, axisNumber = 3, range = 1, isReverse = true });
			m_ButtonDatas.Add (EasyKeyCode.LeftStick, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton10 });
			m_ButtonDatas.Add (EasyKeyCode.LeftStickRight, new ButtonData { type = ButtonType.Axis, axisNumber = 0, range = 1 });
			// LeftStickDown is the reversed half of axis 1, while RightStickDown is the plain half
			// of axis 3.
			m_ButtonDatas.Add (EasyKeyCode.LeftStickDown, new ButtonData { type = ButtonType.Axis, axisNumber = 1, range = 1, isReverse = true });
			m_ButtonDatas.Add (EasyKeyCode.LeftStickLeft, new ButtonData { type = ButtonType.Axis, axisNumber = 0, range = 1, isReverse = true });
			m_ButtonDatas.Add (EasyKeyCode.LeftStickUp, new ButtonData { type = ButtonType.Axis, axisNumber = 1, range = 1 });
			m_ButtonDatas.Add (EasyKeyCode.Options, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton9 });
			m_ButtonDatas.Add (EasyKeyCode.Share, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton8 });
			// Home shares button 12 with System below, and CenterRight and CenterLeft reuse
			// Options' 9 and Share's 8. Each of these buttons therefore satisfies two logical keys
			// at once.
			m_ButtonDatas.Add (EasyKeyCode.Home, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton12 });
			m_ButtonDatas.Add (EasyKeyCode.TouchPad, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton13 });
			m_ButtonDatas.Add (EasyKeyCode.CenterRight, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton9 });
			m_ButtonDatas.Add (EasyKeyCode.CenterLeft, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton8 });
			m_ButtonDatas.Add (EasyKeyCode.System, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton12 });
		}
	}
}
