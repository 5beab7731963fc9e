/*
 * Builds one fixed input profile for a pad reported as "GamePad" on Windows, mapping each logical
 * EasyKeyCode either to a joystick button or to a joystick axis. The constructor fills three
 * inherited fields: the platform list, the accepted pad names and the button table. The object is
 * complete once constructed. Each direction pair shares one axis, and one direction of the pair
 * carries isReverse.
 */
using UnityEngine;

namespace UnityEngine.UI.Menu
{
	public class GamepadConverter_SteelSeriesFree_Windows : IGamepadConverter
	{
		public GamepadConverter_SteelSeriesFree_Windows()
		{
			// Only "Windows" is listed, so this profile names that one platform.
			m_SupportingPlatforms = new[]{ "Windows" };
			// The name list has a single entry.
			m_GamepadNames = new[]{ "GamePad" };
			// The d-pad uses axes 4 and 5 and the right stick uses axes 2 and 3; both reverse left
			// and up. The left stick, on axes 0 and 1, reverses left and down instead. Start and
			// CenterRight both read button 11, and Back and CenterLeft both read button 12, so one
			// press matches two logical keys. There are no bottom shoulder or System entries, so
			// looking those up finds no key in this table.
			m_ButtonDatas = new System.Collections.Generic.Dictionary<EasyKeyCode, ButtonData>
			{
				{ EasyKeyCode.ActionRight	, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton1 } },
				{ EasyKeyCode.ActionDown	, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton0 } },
				{ EasyKeyCode.ActionLeft	, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton3 } },
				{ EasyKeyCode.ActionUp		, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton4 } },

				{ EasyKeyCode.ShoulderTopRight, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton7 } },
				{ EasyKeyCode.ShoulderTopLeft, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton6 } },

				{ EasyKeyCode.DPadRight		, new ButtonData{ type = ButtonType.Axis , axisNumber = 4 , range = 1f } },
				{ EasyKeyCode.DPadDown		, new ButtonData{ type = ButtonType.Axis , axisNumber = 5 , range = 1f } },
				{ EasyKeyCode.DPadLeft		, new ButtonData{ type = ButtonType.Axis , axisNumber = 4 , range = 1f , isReverse = true } },
				{ EasyKeyCode.DPadUp		, new ButtonData{ type = ButtonType.Axis , axisNumber = 5 , range = 1f , isReverse = true } },

				{ EasyKeyCode.RightStick, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton9 } },
				{ EasyKeyCode.RightStickRight	, new ButtonData{ type = ButtonType.Axis , axisNumber = 2 , range = 1f } },
				{ EasyKeyCode.RightStickDown	, new ButtonData{ type = ButtonType.Axis , axisNumber = 3 , range = 1f } },
				{ EasyKeyCode.RightStickLeft	, new ButtonData{ type = ButtonType.Axis , axisNumber = 2 , range = 1f , isReverse = true } },
				{ EasyKeyCode.RightStickUp		, new ButtonData{ type = ButtonType.Axis , axisNumber = 3 , range = 1f , isReverse = true } },

				{ EasyKeyCode.LeftStick, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton8 } },
				{ EasyKeyCode.LeftStickRight	, new ButtonData{ type = ButtonType.Axis , axisNumber = 0 , range = 1f } },
				{ EasyKeyCode.LeftStickDown		, new ButtonData{ type = ButtonType.Axis , axisNumber = 1 , range = 1f , isReverse = true } },
				{ EasyKeyCode.LeftStickLeft		, new ButtonData{ type = ButtonType.Axis , axisNumber = 0 , range = 1f , isReverse = true } },
				{ EasyKeyCode.LeftStickUp		, new ButtonData{ type = ButtonType.Axis , axisNumber = 1 , range = 1f } },

				{ EasyKeyCode.Start, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton11 } },
				{ EasyKeyCode.Back, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton12 } },


				{ EasyKeyCode.CenterRight, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton11 } },
				{ EasyKeyCode.CenterLeft, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton12 } },
			};
		}
	}
}
