/*
 * Maps an Xbox 360 pad on Android to logical inputs. Face buttons, top shoulders, stick clicks,
 * Start and Back are joystick buttons, and the triggers, d-pad and both sticks are axes. The
 * constructor only assigns the three inherited fields, so the platform string, the pad name and
 * the table together form one profile.
 */
using UnityEngine;

namespace UnityEngine.UI.Menu
{
	public class GamepadConverter_XBOX360_Android : IGamepadConverter
	{
		public GamepadConverter_XBOX360_Android()
		{
			m_SupportingPlatforms = new[]{ "Android" };
			// The Linux Xbox 360 profile lists this same name, with "Linux" as its platform
			// instead.
			m_GamepadNames = new[]{ "Microsoft X-Box 360 pad" };
			// Face buttons are 0 down, 1 right, 2 left and 3 up. The triggers sit on axes 7
			// (right) and 6 (left), with range 1 and no reversal. The d-pad uses axes 4 and 5 and
			// the right stick uses 2 and 3; both reverse left and up. The left stick, on 0 and 1,
			// reverses left and down instead. Start and CenterRight share button 10, and Back and
			// CenterLeft share button 11. No System entry is listed.
			m_ButtonDatas = new System.Collections.Generic.Dictionary<EasyKeyCode, ButtonData>
			{
				{ EasyKeyCode.ActionRight	, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton1 } },
				{ EasyKeyCode.ActionDown	, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton0 } },
				{ EasyKeyCode.ActionLeft	, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton2 } },
				{ EasyKeyCode.ActionUp		, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton3 } },

				{ EasyKeyCode.ShoulderTopRight, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton5 } },
				{ EasyKeyCode.ShoulderTopLeft, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton4 } },
				{ EasyKeyCode.ShoulderBottomRight, new ButtonData{ type = ButtonType.Axis , axisNumber = 7 , range = 1f } },
				{ EasyKeyCode.ShoulderBottomLeft, new ButtonData{ type = ButtonType.Axis , axisNumber = 6, range = 1f } },

				{ EasyKeyCode.DPadRight		, new ButtonData{ type = ButtonType.Axis , axisNumber = 4, range = 1f } },
				{ EasyKeyCode.DPadDown		, new ButtonData{ type = ButtonType.Axis , axisNumber = 5 , range = 1f } },
				{ EasyKeyCode.DPadLeft		, new ButtonData{ type = ButtonType.Axis , axisNumber = 4 , range = 1f , isReverse = true } },
				{ EasyKeyCode.DPadUp		, new ButtonData{ type = ButtonType.Axis , axisNumber = 5 , range = 1f , isReverse = true } },

				{ EasyKeyCode.RightStick, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton9 } },
				{ EasyKeyCode.RightStickRight	, new ButtonData{ type = ButtonType.Axis , axisNumber = 2 , range = 1f } },
				{ EasyKeyCode.RightStickDown	, new ButtonData{ type = ButtonType.Axis , axisNumber = 3, range = 1f } },
				{ EasyKeyCode.RightStickLeft	, new ButtonData{ type = ButtonType.Axis , axisNumber = 2 , range = 1f , isReverse = true } },
				{ EasyKeyCode.RightStickUp		, new ButtonData{ type = ButtonType.Axis , axisNumber = 3 , range = 1f , isReverse = true } },

				{ EasyKeyCode.LeftStick, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton8 } },
				{ EasyKeyCode.LeftStickRight	, new ButtonData{ type = ButtonType.Axis , axisNumber = 0 , range = 1f } },
				{ EasyKeyCode.LeftStickDown		, new ButtonData{ type = ButtonType.Axis , axisNumber = 1 , range = 1f , isReverse = true } },
				{ EasyKeyCode.LeftStickLeft		, new ButtonData{ type = ButtonType.Axis , axisNumber = 0 , range = 1f , isReverse = true } },
				{ EasyKeyCode.LeftStickUp		, new ButtonData{ type = ButtonType.Axis , axisNumber = 1 , range = 1f } },

				{ EasyKeyCode.Start, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton10 } },
				{ EasyKeyCode.Back, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton11 } },


				{ EasyKeyCode.CenterRight, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton10 } },
				{ EasyKeyCode.CenterLeft, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton11 } },
			};
		}
	}
}
