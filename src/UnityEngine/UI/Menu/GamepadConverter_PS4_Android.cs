/*
 * Builds the input mapping for a Sony wireless controller on Android. The constructor assigns
 * three inherited fields: the platform list, the accepted gamepad name, and a dictionary that ties
 * each logical EasyKeyCode to a ButtonData. Each ButtonData either names a Unity joystick button
 * (ButtonType.Key) or a numbered axis with a range and an optional reverse flag (ButtonType.Axis).
 * The table is filled once, during construction, and nothing here reads input.
 */
namespace UnityEngine.UI.Menu {

	public class GamepadConverter_PS4_Android : IGamepadConverter {
		public GamepadConverter_PS4_Android()  {
			m_SupportingPlatforms = new string[] { "Android" };

			m_GamepadNames = new string[] { "Sony Computer Entertainment Wireless Controller" };

			// Each instance gets its own dictionary. Dictionary.Add throws ArgumentException when
			// an EasyKeyCode is added twice, so a logical key can appear only once below. Several
			// logical keys may still share one physical button.
			m_ButtonDatas = new System.Collections.Generic.Dictionary<EasyKeyCode, ButtonData> ();

			m_ButtonDatas.Add (EasyKeyCode.ActionRight, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton13 });
			m_ButtonDatas.Add (EasyKeyCode.ActionDown, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton1 });
			m_ButtonDatas.Add (EasyKeyCode.ActionLeft, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton0 });
			m_ButtonDatas.Add (EasyKeyCode.ActionUp, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton2 });
			m_ButtonDatas.Add (EasyKeyCode.ShoulderTopRight, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton14 });
			m_ButtonDatas.Add (EasyKeyCode.ShoulderTopLeft, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton3 });
			// Both bottom shoulders are read only as axes here, with no key to fall back on. They
			// set normalValue -1 and range 2, while the D-pad and stick entries omit normalValue
			// and use range 1.
			m_ButtonDatas.Add (EasyKeyCode.ShoulderBottomRight, new ButtonData { type = ButtonType.Axis, axisNumber = 3, normalValue = -1, range = 2 });
			m_ButtonDatas.Add (EasyKeyCode.ShoulderBottomLeft, new ButtonData { type = ButtonType.Axis, axisNumber = 2, normalValue = -1, range = 2 });
			// Each D-pad or stick direction pair shares one axis number, and isReverse marks the
			// other half of the pair. For example, axis 4 serves DPadRight plain and DPadLeft
			// reversed.
			m_ButtonDatas.Add (EasyKeyCode.DPadRight, new ButtonData { type = ButtonType.Axis, axisNumber = 4, range = 1 });
			m_ButtonDatas.Add (EasyKeyCode.DPadDown, new ButtonData { type = ButtonType.Axis, axisNumber = 5, range = 1 });
			m_ButtonDatas.Add (EasyKeyCode.DPadLeft, new ButtonData { type = ButtonType.Axis, axisNumber = 4, range = 1, isReverse = true });
			m_ButtonDatas.Add (EasyKeyCode.DPadUp, new ButtonData { type = ButtonType.Axis, axisNumber = 5, range = 1, isReverse = true });
			m_ButtonDatas.Add (EasyKeyCode.RightStick, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton10 });
			m_ButtonDatas.Add (EasyKeyCode.RightStickRight, new ButtonData { type = ButtonType.Axis, axisNumber = 13, range = 1 });
			m_ButtonDatas.Add (EasyKeyCode.RightStickDown, new ButtonData { type = ButtonType.Axis, axisNumber = 14, range = 1 });
			m_ButtonDatas.Add (EasyKeyCode.RightStickLeft, new ButtonData { type = ButtonType.Axis, axisNumber = 13, range = 1, isReverse = true });
			m_ButtonDatas.Add (EasyKeyCode.RightStickUp, new ButtonData { type = ButtonType.Axis, axisNumber = 14, range = 1, isReverse = true });
			m_ButtonDatas.Add (EasyKeyCode.LeftStick, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton11 });
			m_ButtonDatas.Add (EasyKeyCode.LeftStickRight, new ButtonData { type = ButtonType.Axis, axisNumber = 0, range = 1 });
			// On the left stick, Down is the reversed half of axis 1 and Up is the plain half. On
			// the right stick (axis 14) it is the other way round: Down is plain and Up is
			// reversed.
			m_ButtonDatas.Add (EasyKeyCode.LeftStickDown, new ButtonData { type = ButtonType.Axis, axisNumber = 1, range = 1, isReverse = true });
			m_ButtonDatas.Add (EasyKeyCode.LeftStickLeft, new ButtonData { type = ButtonType.Axis, axisNumber = 0, range = 1, isReverse = true });
			m_ButtonDatas.Add (EasyKeyCode.LeftStickUp, new ButtonData { type = ButtonType.Axis, axisNumber = 1, range = 1 });
			m_ButtonDatas.Add (EasyKeyCode.Options, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton6 });
			m_ButtonDatas.Add (EasyKeyCode.Share, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton7 });
			// CenterRight and CenterLeft reuse buttons 6 and 7, which are already bound to Options
			// and Share. One press of either button therefore matches two logical keys.
			m_ButtonDatas.Add (EasyKeyCode.CenterRight, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton6 });
			m_ButtonDatas.Add (EasyKeyCode.CenterLeft, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton7 });
		}
	}
}
