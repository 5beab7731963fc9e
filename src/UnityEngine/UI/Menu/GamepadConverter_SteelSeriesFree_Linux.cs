/*
 * Maps a gamepad that reports the name "Zeemote: SteelSeries FREE" on Linux, filling the inherited
 * platform list, gamepad name and EasyKeyCode-to-ButtonData dictionary in the constructor. The set
 * is smaller than the Sony tables: it has no bottom shoulders and no stick-click entries. It adds
 * Start and Back, with CenterRight and CenterLeft as aliases of those two.
 */
namespace UnityEngine.UI.Menu {

	public class GamepadConverter_SteelSeriesFree_Linux : IGamepadConverter {
		public GamepadConverter_SteelSeriesFree_Linux()  {
			m_SupportingPlatforms = new string[] { "Linux" };

			m_GamepadNames = new string[] { "Zeemote: SteelSeries FREE" };

			// Each instance gets its own dictionary. A repeated EasyKeyCode would make
			// Dictionary.Add throw ArgumentException during construction.
			m_ButtonDatas = new System.Collections.Generic.Dictionary<EasyKeyCode, ButtonData> ();

			// The face buttons use 1, 0, 3 and 4, and no entry in this table binds button 2.
			m_ButtonDatas.Add (EasyKeyCode.ActionRight, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton1 });
			m_ButtonDatas.Add (EasyKeyCode.ActionDown, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton0 });
			m_ButtonDatas.Add (EasyKeyCode.ActionLeft, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton3 });
			m_ButtonDatas.Add (EasyKeyCode.ActionUp, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton4 });

			// The top shoulders are buttons 7 and 6. Nothing is added for ShoulderBottomRight or
			// ShoulderBottomLeft.
			m_ButtonDatas.Add (EasyKeyCode.ShoulderTopRight, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton7 });
			m_ButtonDatas.Add (EasyKeyCode.ShoulderTopLeft, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton6 });

			// The D-pad sits on axes 4 and 5 here, where the Sony Linux table uses 6 and 7. The
			// reversed half of each pair is Left or Up.
			m_ButtonDatas.Add (EasyKeyCode.DPadRight, new ButtonData { type = ButtonType.Axis, axisNumber = 4, range = 1 });
			m_ButtonDatas.Add (EasyKeyCode.DPadDown, new ButtonData { type = ButtonType.Axis, axisNumber = 5, range = 1 });
			m_ButtonDatas.Add (EasyKeyCode.DPadLeft, new ButtonData { type = ButtonType.Axis, axisNumber = 4, range = 1, isReverse = true });
			m_ButtonDatas.Add (EasyKeyCode.DPadUp, new ButtonData { type = ButtonType.Axis, axisNumber = 5, range = 1, isReverse = true });

			// RIGHT STICK
			m_ButtonDatas.Add (EasyKeyCode.RightStickRight, new ButtonData { type = ButtonType.Axis, axisNumber = 2, range = 1 });
			// The right stick's vertical axis is 3. Down is its plain half and Up its reversed
			// half.
			m_ButtonDatas.Add (EasyKeyCode.RightStickDown, new ButtonData { type = ButtonType.Axis, axisNumber = 3, range = 1 });
			m_ButtonDatas.Add (EasyKeyCode.RightStickLeft, new ButtonData { type = ButtonType.Axis, axisNumber = 2, range = 1, isReverse = true });
			m_ButtonDatas.Add (EasyKeyCode.RightStickUp, new ButtonData { type = ButtonType.Axis, axisNumber = 3, range = 1, isReverse = true });

			// LEFT STICK
			m_ButtonDatas.Add (EasyKeyCode.LeftStickRight, new ButtonData { type = ButtonType.Axis, axisNumber = 0, range = 1 });
			// Down on the left stick is the reversed half of axis 1, the opposite of the right
			// stick's axis 3.
			m_ButtonDatas.Add (EasyKeyCode.LeftStickDown, new ButtonData { type = ButtonType.Axis, axisNumber = 1, range = 1, isReverse = true });
			m_ButtonDatas.Add (EasyKeyCode.LeftStickLeft, new ButtonData { type = ButtonType.Axis, axisNumber = 0, range = 1, isReverse = true });
			m_ButtonDatas.Add (EasyKeyCode.LeftStickUp, new ButtonData { type = ButtonType.Axis, axisNumber = 1, range = 1 });

			// MIDDLE DOWN EXTERNAL
			m_ButtonDatas.Add (EasyKeyCode.Start, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton11 });
			// Start is button 11 and Back is button 12.
			m_ButtonDatas.Add (EasyKeyCode.Back, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton12 });

			// CenterRight and CenterLeft repeat Start's 11 and Back's 12, so one press matches two
			// logical keys.
			m_ButtonDatas.Add (EasyKeyCode.CenterRight, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton11 });
			m_ButtonDatas.Add (EasyKeyCode.CenterLeft, new ButtonData { type = ButtonType.Key, key = KeyCode.JoystickButton12 });
		}
	}
}
