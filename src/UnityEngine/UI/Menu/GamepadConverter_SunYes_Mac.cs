/*
 * Maps a generic USB pad on OS X to twelve logical inputs: four face buttons, four shoulder
 * buttons as plain keys, and the d-pad on axes 0 and 1. The constructor sets the inherited
 * platform, name and button fields. The table has no stick, Start or Back entries.
 */
using UnityEngine;

namespace UnityEngine.UI.Menu
{
	public class GamepadConverter_SunYes_Mac : IGamepadConverter
	{
		public GamepadConverter_SunYes_Mac()
		{
			m_SupportingPlatforms = new[]{ "OS X" };
			// The name keeps its leading space and its run of trailing spaces exactly as written.
			// The Windows SunYes profile lists the same text without the leading space.
			m_GamepadNames = new[]{ " USB gamepad           " };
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
