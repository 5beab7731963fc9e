/*
 * Maps a wired Xbox One pad on OS X to logical inputs using the same button and axis numbers as
 * the Xbox 360 OS X profile. It names the two center buttons Menu and View rather than Start and
 * Back. CenterRight and CenterLeft are still filled with those same buttons. The constructor sets
 * the inherited platform, name and table fields.
 */
using UnityEngine;

namespace UnityEngine.UI.Menu
{
	public class GamepadConverter_XBOXOne_Mac : IGamepadConverter
	{
		public GamepadConverter_XBOXOne_Mac()
		{
			m_SupportingPlatforms = new[]{ "OS X" };
			// The list has one name. The trailing comma inside the initializer is allowed in C#
			// and adds no entry.
			m_GamepadNames = new[]
			{
				"Microsoft Xbox One Wired Controller",
			};
			// Menu is button 9, View is 10 and System is 15, and CenterRight and CenterLeft repeat
			// 9 and 10. The d-pad is four buttons: 5 up, 6 down, 7 left and 8 right. Face buttons
			// are 16 to 19. Both triggers pair normalValue -1 with range 2, so a span starting at
			// -1 ends at 1. All stick axes use range 1; the right stick reverses left and up, and
			// the left stick reverses left and down.
			m_ButtonDatas = new System.Collections.Generic.Dictionary<EasyKeyCode, ButtonData>
			{
				{ EasyKeyCode.ActionRight	, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton17 } },
				{ EasyKeyCode.ActionDown	, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton16 } },
				{ EasyKeyCode.ActionLeft	, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton18 } },
				{ EasyKeyCode.ActionUp		, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton19 } },

				{ EasyKeyCode.ShoulderTopRight, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton14 } },
				{ EasyKeyCode.ShoulderTopLeft, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton13 } },
				{ EasyKeyCode.ShoulderBottomRight, new ButtonData{ type = ButtonType.Axis , axisNumber = 5 , normalValue = -1f , range = 2f } },
				{ EasyKeyCode.ShoulderBottomLeft, new ButtonData{ type = ButtonType.Axis , axisNumber = 4, normalValue = -1f, range = 2f } },

				{ EasyKeyCode.DPadRight		, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton8 } },
				{ EasyKeyCode.DPadDown		, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton6 } },
				{ EasyKeyCode.DPadLeft		, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton7 } },
				{ EasyKeyCode.DPadUp		, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton5 } },

				{ EasyKeyCode.RightStick, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton12 } },
				{ EasyKeyCode.RightStickRight	, new ButtonData{ type = ButtonType.Axis , axisNumber = 2, range = 1f } },
				{ EasyKeyCode.RightStickDown	, new ButtonData{ type = ButtonType.Axis , axisNumber = 3, range = 1f } },
				{ EasyKeyCode.RightStickLeft	, new ButtonData{ type = ButtonType.Axis , axisNumber = 2 , range = 1f , isReverse = true } },
				{ EasyKeyCode.RightStickUp		, new ButtonData{ type = ButtonType.Axis , axisNumber = 3 , range = 1f , isReverse = true } },

				{ EasyKeyCode.LeftStick, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton11 } },
				{ EasyKeyCode.LeftStickRight	, new ButtonData{ type = ButtonType.Axis , axisNumber = 0 , range = 1f } },
				{ EasyKeyCode.LeftStickDown		, new ButtonData{ type = ButtonType.Axis , axisNumber = 1, range = 1f, isReverse = true } },
				{ EasyKeyCode.LeftStickLeft		, new ButtonData{ type = ButtonType.Axis , axisNumber = 0 , range = 1f , isReverse = true } },
				{ EasyKeyCode.LeftStickUp		, new ButtonData{ type = ButtonType.Axis , axisNumber = 1 , range = 1f } },

				{ EasyKeyCode.Menu, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton9 } },
				{ EasyKeyCode.View, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton10 } },
				{ EasyKeyCode.System, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton15 } },


				{ EasyKeyCode.CenterRight, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton9 } },
				{ EasyKeyCode.CenterLeft, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton10 } },
			};
		}
	}
}
