/*
 * Maps a generic USB pad on Windows to twelve logical inputs, with the same button and axis
 * numbers as the OS X SunYes profile. Face buttons are 1, 2, 3 and 0 for right, down, left and up.
 * The shoulders use buttons 4 to 7, with the odd numbers on the right.
 */
using UnityEngine;

namespace UnityEngine.UI.Menu
{
	public class GamepadConverter_SunYes_Windows : IGamepadConverter
	{
		public GamepadConverter_SunYes_Windows()
		{
			m_SupportingPlatforms = new[]{ "Windows" };
			m_GamepadNames = new[]{ "USB gamepad           " };
			// On axis 0 right is the unreversed direction, and on axis 1 up is, so left and down
			// carry isReverse. Sticks, Start and Back have no entries.
			m_ButtonDatas = new System.Collections.Generic.Dictionary<EasyKeyCode, ButtonData>
			{
				{ EasyKeyCode.ActionRight	, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton1 } },
				{ EasyKeyCode.ActionDown	, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton2 } },
				{ EasyKeyCode.ActionLeft	, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton3 } },
				{ EasyKeyCode.ActionUp		, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton0 } },

				{ EasyKeyCode.ShoulderTopRight, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton5 } },
				{ EasyKeyCode.ShoulderTopLeft, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton4 } },
				{ EasyKeyCode.ShoulderBottomRight, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton7 } },
				{ EasyKeyCode.ShoulderBottomLeft, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton6 } },

				{ EasyKeyCode.DPadRight		, new ButtonData{ type = ButtonType.Axis , axisNumber = 0 , range = 1f } },
				{ EasyKeyCode.DPadDown		, new ButtonData{ type = ButtonType.Axis , axisNumber = 1 , range = 1f , isReverse = true } },
				{ EasyKeyCode.DPadLeft		, new ButtonData{ type = ButtonType.Axis , axisNumber = 0 , range = 1f , isReverse = true } },
				{ EasyKeyCode.DPadUp		, new ButtonData{ type = ButtonType.Axis , axisNumber = 1 , range = 1f } },
			};
		}
	}
}
