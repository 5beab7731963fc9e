/*
 * Builds the mapping for the Sony wireless controller on Linux, using the same three inherited
 * fields set in the constructor: platform list, gamepad name and EasyKeyCode-to-ButtonData
 * dictionary. Compared with the Android table, the bottom shoulders here are plain buttons, and
 * the D-pad and sticks sit on different axis numbers. The face, top-shoulder and stick-click
 * buttons are also numbered differently, so no entry can be assumed to carry over between
 * platforms unchanged.
 */
namespace UnityEngine.UI.Menu {

	public class GamepadConverter_PS4_Linux : IGamepadConverter {
		public GamepadConverter_PS4_Linux()  {
			m_SupportingPlatforms = new string[] { "Linux" };

			m_GamepadNames = new string[] { "Sony Computer Entertainment Wireless Controller" };

			// The dictionary is built per instance. A repeated EasyKeyCode in the Add calls below
			// would make Dictionary.Add throw ArgumentException and abort construction.
			m_ButtonDatas = new System.Collections.Generic.Dictionary<EasyKeyCode, ButtonData> ();

			m_ButtonDatas.Add (EasyKeyCode.ActionRight, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton2 });
			m_ButtonDatas.Add (EasyKeyCode.ActionDown, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton1 });
			m_ButtonDatas.Add (EasyKeyCode.ActionLeft, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton0 });
			m_ButtonDatas.Add (EasyKeyCode.ActionUp, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton3 });
			m_ButtonDatas.Add (EasyKeyCode.ShoulderTopRight, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton5 });
			m_ButtonDatas.Add (EasyKeyCode.ShoulderTopLeft, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton4 });
			// The bottom shoulders map to buttons 7 and 6 as ButtonType.Key and carry no axis
			// data.
			m_ButtonDatas.Add (EasyKeyCode.ShoulderBottomRight, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton7 });
			m_ButtonDatas.Add (EasyKeyCode.ShoulderBottomLeft, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton6 });
			// Axis 6 carries the D-pad horizontally and axis 7 vertically. In each pair, the
			// reversed entry is Left or Up.
			m_ButtonDatas.Add (EasyKeyCode.DPadRight, new ButtonData { type = ButtonType.Axis, axisNumber = 6, range = 1 });
			m_ButtonDatas.Add (EasyKeyCode.DPadDown, new ButtonData { type = ButtonType.Axis, axisNumber = 7, range = 1 });
			m_ButtonDatas.Add (EasyKeyCode.DPadLeft, new ButtonData { type = ButtonType.Axis, axisNumber = 6, range = 1, isReverse = true });
			m_ButtonDatas.Add (EasyKeyCode.DPadUp, new ButtonData { type = ButtonType.Axis, axisNumber = 7, range = 1, isReverse = true });
			m_ButtonDatas.Add (EasyKeyCode.RightStick, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton11 });
			m_ButtonDatas.Add (EasyKeyCode.RightStickRight, new ButtonData { type = ButtonType.Axis, axisNumber = 2, range = 1 });
			// The right stick's vertical axis is 5 here, whereas the OS X tables use 3. Check the
			// axis number per platform before copying an entry between tables.
			m_ButtonDatas.Add (EasyKeyCode.RightStickDown, new ButtonData { type = ButtonType.Axis, axisNumber = 5, range = 1 });
			m_ButtonDatas.Add (EasyKeyCode.RightStickLeft, new ButtonData { type = ButtonType.Axis, axisNumber = 2, range = 1, isReverse = true });
			m_ButtonDatas.Add (EasyKeyCode.RightStickUp, new ButtonData { type = ButtonType.Axis, axisNumber = 5, range = 1, isReverse = true });
			m_ButtonDatas.Add (EasyKeyCode.LeftStick, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton10 });
			m_ButtonDatas.Add (EasyKeyCode.LeftStickRight, new ButtonData { type = ButtonType.Axis, axisNumber = 0, range = 1 });
			// LeftStickDown is the reversed half of axis 1, while RightStickDown above is the
			// plain half of axis 5.
			m_ButtonDatas.Add (EasyKeyCode.LeftStickDown, new ButtonData { type = ButtonType.Axis, axisNumber = 1, range = 1, isReverse = true });
			m_ButtonDatas.Add (EasyKeyCode.LeftStickLeft, new ButtonData { type = ButtonType.Axis, axisNumber = 0, range = 1, isReverse = true });
			m_ButtonDatas.Add (EasyKeyCode.LeftStickUp, new ButtonData { type = ButtonType.Axis, axisNumber = 1, range = 1 });
			// This table has no Share, CenterLeft, Home or System entries. CenterRight shares
			// button 9 with Options, and TouchPad uses button 13.
			m_ButtonDatas.Add (EasyKeyCode.Options, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton9 });
			m_ButtonDatas.Add (EasyKeyCode.TouchPad, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton13 });
			m_ButtonDatas.Add (EasyKeyCode.CenterRight, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton9 });
		}
	}
}
