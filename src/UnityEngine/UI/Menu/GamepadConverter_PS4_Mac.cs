/*
 * Maps the Sony wireless controller on OS X. The constructor assigns the inherited platform list,
 * gamepad name and EasyKeyCode-to-ButtonData dictionary. For the bottom shoulders it uses
 * ButtonType.Both, so a single entry carries both a button and an axis. Several logical keys are
 * aliases that share a physical button with another key.
 */
namespace UnityEngine.UI.Menu {

	public class GamepadConverter_PS4_Mac : IGamepadConverter {
		public GamepadConverter_PS4_Mac()  {
			m_SupportingPlatforms = new string[] { "OS X" };

			m_GamepadNames = new string[] { "Sony Computer Entertainment Wireless Controller" };

			// Each EasyKeyCode may be added only once. Dictionary.Add throws ArgumentException on
			// a repeat, which would abort construction.
			m_ButtonDatas = new System.Collections.Generic.Dictionary<EasyKeyCode, ButtonData> ();

			m_ButtonDatas.Add (EasyKeyCode.ActionRight, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton2 });
			m_ButtonDatas.Add (EasyKeyCode.ActionDown, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton1 });
			m_ButtonDatas.Add (EasyKeyCode.ActionLeft, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton0 });
			m_ButtonDatas.Add (EasyKeyCode.ActionUp, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton3 });
			m_ButtonDatas.Add (EasyKeyCode.ShoulderTopRight, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton5 });
			m_ButtonDatas.Add (EasyKeyCode.ShoulderTopLeft, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton4 });
			// ButtonType.Both fills the key and axis fields in one entry: button 7 with axis 5 for
			// the right trigger, and button 6 with axis 4 for the left. Both use normalValue -1
			// and range 2. isReverse = false is written out here, although the other entries
			// simply omit it.
			m_ButtonDatas.Add (EasyKeyCode.ShoulderBottomRight, new ButtonData { type = ButtonType.Both, key = KeyCode.JoystickButton7, axisNumber = 5, normalValue = -1, range = 2, isReverse = false });
			m_ButtonDatas.Add (EasyKeyCode.ShoulderBottomLeft, new ButtonData { type = ButtonType.Both, key = KeyCode.JoystickButton6, axisNumber = 4, normalValue = -1, range = 2, isReverse = false });
			// The D-pad pairs share axes 6 and 7, and the reversed half of each pair is Left or
			// Up.
			m_ButtonDatas.Add (EasyKeyCode.DPadRight, new ButtonData { type = ButtonType.Axis, axisNumber = 6, range = 1 });
			m_ButtonDatas.Add (EasyKeyCode.DPadDown, new ButtonData { type = ButtonType.Axis, axisNumber = 7, range = 1 });
			m_ButtonDatas.Add (EasyKeyCode.DPadLeft, new ButtonData { type = ButtonType.Axis, axisNumber = 6, range = 1, isReverse = true });
			m_ButtonDatas.Add (EasyKeyCode.DPadUp, new ButtonData { type = ButtonType.Axis, axisNumber = 7, range = 1, isReverse = true });
			m_ButtonDatas.Add (EasyKeyCode.RightStick, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton11 });
			// The right stick uses axes 2 and 3, so it does not overlap axes 4 and 5 used by the
			// trigger entries above.
			m_ButtonDatas.Add (EasyKeyCode.RightStickRight, new ButtonData { type = ButtonType.Axis, axisNumber = 2, range = 1 });
			m_ButtonDatas.Add (EasyKeyCode.RightStickDown, new ButtonData { type = ButtonType.Axis, axisNumber = 3, range = 1 });
			m_ButtonDatas.Add (EasyKeyCode.RightStickLeft, new ButtonData { type = ButtonType.Axis, axisNumber = 2, range = 1, isReverse = true });
			m_ButtonDatas.Add (EasyKeyCode.RightStickUp, new ButtonData { type = ButtonType.Axis, axisNumber = 3, range = 1, isReverse = true });
			m_ButtonDatas.Add (EasyKeyCode.LeftStick, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton10 });
			m_ButtonDatas.Add (EasyKeyCode.LeftStickRight, new ButtonData { type = ButtonType.Axis, axisNumber = 0, range = 1 });
			// LeftStickDown is the reversed half of axis 1, while RightStickDown above is the
			// plain half of axis 3.
			m_ButtonDatas.Add (EasyKeyCode.LeftStickDown, new ButtonData { type = ButtonType.Axis, axisNumber = 1, range = 1, isReverse = true });
			m_ButtonDatas.Add (EasyKeyCode.LeftStickLeft, new ButtonData { type = ButtonType.Axis, axisNumber = 0, range = 1, isReverse = true });
			m_ButtonDatas.Add (EasyKeyCode.LeftStickUp, new ButtonData { type = ButtonType.Axis, axisNumber = 1, range = 1 });
			m_ButtonDatas.Add (EasyKeyCode.Options, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton9 });
			m_ButtonDatas.Add (EasyKeyCode.Share, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton8 });
			// Home and System both read button 12. CenterRight and CenterLeft below repeat Options
			// (9) and Share (8), so one press answers to two logical keys.
			m_ButtonDatas.Add (EasyKeyCode.Home, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton12 });
			m_ButtonDatas.Add (EasyKeyCode.TouchPad, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton13 });
			m_ButtonDatas.Add (EasyKeyCode.CenterRight, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton9 });
			m_ButtonDatas.Add (EasyKeyCode.CenterLeft, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton8 });
			m_ButtonDatas.Add (EasyKeyCode.System, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton12 });
		}
	}
}
