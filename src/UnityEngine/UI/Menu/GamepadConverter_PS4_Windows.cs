/*
 * Maps a controller that reports the name "Wireless Controller" on Windows. The constructor sets
 * the inherited platform list, gamepad name and EasyKeyCode-to-ButtonData dictionary. The layout
 * follows the OS X Sony table, with three differences: the trigger axes move to 4 and 3, the D-pad
 * vertical reverse flags swap, and the right stick's vertical axis is 5. Center, Home and System
 * entries are aliases of other buttons.
 */
namespace UnityEngine.UI.Menu {

	public class GamepadConverter_PS4_Windows : IGamepadConverter {
		public GamepadConverter_PS4_Windows()  {
			m_SupportingPlatforms = new string[] { "Windows" };

			m_GamepadNames = new string[] { "Wireless Controller" };

			// The dictionary is created per instance. Dictionary.Add throws ArgumentException if
			// an EasyKeyCode below is repeated.
			m_ButtonDatas = new System.Collections.Generic.Dictionary<EasyKeyCode, ButtonData> ();

			m_ButtonDatas.Add (EasyKeyCode.ActionRight, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton2 });
			m_ButtonDatas.Add (EasyKeyCode.ActionDown, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton1 });
			m_ButtonDatas.Add (EasyKeyCode.ActionLeft, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton0 });
			m_ButtonDatas.Add (EasyKeyCode.ActionUp, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton3 });
			m_ButtonDatas.Add (EasyKeyCode.ShoulderTopRight, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton5 });
			m_ButtonDatas.Add (EasyKeyCode.ShoulderTopLeft, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton4 });
			// These are ButtonType.Both entries. The right trigger pairs button 7 with axis 4, and
			// the left pairs button 6 with axis 3. Both use normalValue -1 and range 2, where the
			// OS X tables use axes 5 and 4.
			m_ButtonDatas.Add (EasyKeyCode.ShoulderBottomRight, new ButtonData { type = ButtonType.Both, key = KeyCode.JoystickButton7, axisNumber = 4, normalValue = -1, range = 2, isReverse = false });
			m_ButtonDatas.Add (EasyKeyCode.ShoulderBottomLeft, new ButtonData { type = ButtonType.Both, key = KeyCode.JoystickButton6, axisNumber = 3, normalValue = -1, range = 2, isReverse = false });
			m_ButtonDatas.Add (EasyKeyCode.DPadRight, new ButtonData { type = ButtonType.Axis, axisNumber = 6, range = 1 });
			// Here DPadDown is the reversed half of axis 7 and DPadUp is the plain half, the
			// opposite of the OS X and Linux tables. DPadLeft is still the reversed half of axis
			// 6.
			m_ButtonDatas.Add (EasyKeyCode.DPadDown, new ButtonData { type = ButtonType.Axis, axisNumber = 7, range = 1, isReverse = true });
			m_ButtonDatas.Add (EasyKeyCode.DPadLeft, new ButtonData { type = ButtonType.Axis, axisNumber = 6, range = 1, isReverse = true });
			m_ButtonDatas.Add (EasyKeyCode.DPadUp, new ButtonData { type = ButtonType.Axis, axisNumber = 7, range = 1 });
			m_ButtonDatas.Add (EasyKeyCode.RightStick, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton11 });
			m_ButtonDatas.Add (EasyKeyCode.RightStickRight, new ButtonData { type = ButtonType.Axis, axisNumber = 2, range = 1 });
			// The right stick's vertical axis is 5, not 3, because axis 3 is taken by the left
			// trigger above.
			m_ButtonDatas.Add (EasyKeyCode.RightStickDown, new ButtonData { type = ButtonType.Axis, axisNumber = 5, range = 1 });
			m_ButtonDatas.Add (EasyKeyCode.RightStickLeft, new ButtonData { type = ButtonType.Axis, axisNumber = 2, range = 1, isReverse = true });
			m_ButtonDatas.Add (EasyKeyCode.RightStickUp, new ButtonData { type = ButtonType.Axis, axisNumber = 5, range = 1, isReverse = true });
			m_ButtonDatas.Add (EasyKeyCode.LeftStick, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton10 });
			m_ButtonDatas.Add (EasyKeyCode.LeftStickRight, new ButtonData { type = ButtonType.Axis, axisNumber = 0, range = 1 });
			// LeftStickDown is the reversed half of axis 1, while RightStickDown is the plain half
			// of axis 5.
			m_ButtonDatas.Add (EasyKeyCode.LeftStickDown, new ButtonData { type = ButtonType.Axis, axisNumber = 1, range = 1, isReverse = true });
			m_ButtonDatas.Add (EasyKeyCode.LeftStickLeft, new ButtonData { type = ButtonType.Axis, axisNumber = 0, range = 1, isReverse = true });
			m_ButtonDatas.Add (EasyKeyCode.LeftStickUp, new ButtonData { type = ButtonType.Axis, axisNumber = 1, range = 1 });
			m_ButtonDatas.Add (EasyKeyCode.Options, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton9 });
			m_ButtonDatas.Add (EasyKeyCode.Share, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton8 });
			// Home and System both read button 12. CenterRight and CenterLeft repeat Options (9)
			// and Share (8), so these buttons each answer to two logical keys.
			m_ButtonDatas.Add (EasyKeyCode.Home, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton12 });
			m_ButtonDatas.Add (EasyKeyCode.TouchPad, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton13 });
			m_ButtonDatas.Add (EasyKeyCode.CenterRight, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton9 });
			m_ButtonDatas.Add (EasyKeyCode.CenterLeft, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton8 });
			m_ButtonDatas.Add (EasyKeyCode.System, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton12 });
		}
	}
}
