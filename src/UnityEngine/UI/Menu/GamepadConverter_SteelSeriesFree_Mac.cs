/*
 * Maps a gamepad that reports the name "Unknown Zeemote: SteelSeries FREE" on OS X, assigning the
 * same three inherited fields in the constructor. Its entries match the Linux SteelSeries table
 * button for button and axis for axis. The only addition is stick clicks: RightStick on button 9
 * and LeftStick on button 8.
 */
namespace UnityEngine.UI.Menu {

	public class GamepadConverter_SteelSeriesFree_Mac : IGamepadConverter {
		public GamepadConverter_SteelSeriesFree_Mac()  {
			m_SupportingPlatforms = new string[] { "OS X" };

			m_GamepadNames = new string[] { "Unknown Zeemote: SteelSeries FREE" };

			// A fresh dictionary is created per instance. Dictionary.Add throws ArgumentException
			// on a repeated EasyKeyCode, which would stop construction.
			m_ButtonDatas = new System.Collections.Generic.Dictionary<EasyKeyCode, ButtonData> ();

			// The face buttons are 1, 0, 3 and 4, with button 2 bound by no entry.
			m_ButtonDatas.Add (EasyKeyCode.ActionRight, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton1 });
			m_ButtonDatas.Add (EasyKeyCode.ActionDown, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton0 });
			m_ButtonDatas.Add (EasyKeyCode.ActionLeft, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton3 });
			m_ButtonDatas.Add (EasyKeyCode.ActionUp, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton4 });

			m_ButtonDatas.Add (EasyKeyCode.ShoulderTopRight, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton7 });
			m_ButtonDatas.Add (EasyKeyCode.ShoulderTopLeft, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton6 });

			// Axes 4 and 5 carry the D-pad. The reversed halves are Left and Up.
			m_ButtonDatas.Add (EasyKeyCode.DPadRight, new ButtonData { type = ButtonType.Axis, axisNumber = 4, range = 1 });
			m_ButtonDatas.Add (EasyKeyCode.DPadDown, new ButtonData { type = ButtonType.Axis, axisNumber = 5, range = 1 });
			m_ButtonDatas.Add (EasyKeyCode.DPadLeft, new ButtonData { type = ButtonType.Axis, axisNumber = 4, range = 1, isReverse = true });
			m_ButtonDatas.Add (EasyKeyCode.DPadUp, new ButtonData { type = ButtonType.Axis, axisNumber = 5, range = 1, isReverse = true });

			// RIGHT STICK
			m_ButtonDatas.Add (EasyKeyCode.RightStick, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton9 });
			// The right stick moves on axes 2 and 3. Its click on button 9 is the RightStick entry
			// just above.
			m_ButtonDatas.Add (EasyKeyCode.RightStickRight, new ButtonData { type = ButtonType.Axis, axisNumber = 2, range = 1 });
			m_ButtonDatas.Add (EasyKeyCode.RightStickDown, new ButtonData { type = ButtonType.Axis, axisNumber = 3, range = 1 });
			m_ButtonDatas.Add (EasyKeyCode.RightStickLeft, new ButtonData { type = ButtonType.Axis, axisNumber = 2, range = 1, isReverse = true });
			m_ButtonDatas.Add (EasyKeyCode.RightStickUp, new ButtonData { type = ButtonType.Axis, axisNumber = 3, range = 1, isReverse = true });

			// LEFT STICK
			m_ButtonDatas.Add (EasyKeyCode.LeftStick, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton8 });
			// The left stick moves on axes 0 and 1, with Down as the reversed half of axis 1. Its
			// click on button 8 is the LeftStick entry just above.
			m_ButtonDatas.Add (EasyKeyCode.LeftStickRight, new ButtonData { type = ButtonType.Axis, axisNumber = 0, range = 1 });
			m_ButtonDatas.Add (EasyKeyCode.LeftStickDown, new ButtonData { type = ButtonType.Axis, axisNumber = 1, range = 1, isReverse = true });
			m_ButtonDatas.Add (EasyKeyCode.LeftStickLeft, new ButtonData { type = ButtonType.Axis, axisNumber = 0, range = 1, isReverse = true });
			m_ButtonDatas.Add (EasyKeyCode.LeftStickUp, new ButtonData { type = ButtonType.Axis, axisNumber = 1, range = 1 });



			// MIDDLE DOWN EXTERNAL
			m_ButtonDatas.Add (EasyKeyCode.Start, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton11 });
			// Start and Back are buttons 11 and 12, as in the Linux SteelSeries table.
			m_ButtonDatas.Add (EasyKeyCode.Back, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton12 });

			// CenterRight and CenterLeft alias Start and Back on buttons 11 and 12.
			m_ButtonDatas.Add (EasyKeyCode.CenterRight, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton11 });
			m_ButtonDatas.Add (EasyKeyCode.CenterLeft, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton12 });
		}
	}
}
