/*
 * Maps Xbox-style pads on Linux, under any of three listed names, to logical inputs. Face buttons,
 * shoulders, stick clicks, Start, Back and System are buttons, and the triggers, d-pad and sticks
 * are axes. The constructor fills the inherited platform, name and table fields in one pass.
 */
using UnityEngine;

namespace UnityEngine.UI.Menu
{
	public class GamepadConverter_XBOX360_Linux : IGamepadConverter
	{
		public GamepadConverter_XBOX360_Linux()
		{
			m_SupportingPlatforms = new[]{ "Linux" };
			// All three names share this one table, so each gets identical bindings.
			m_GamepadNames = new[]
			{
				"Generic X-Box pad",
				"Microsoft X-Box 360 pad",
				"Mega World Thrustmaster dual analog 3.2"
			};
			// Face buttons keep the Android order of 0 down, 1 right, 2 left and 3 up, but many
			// axis numbers differ from that profile. The left trigger is axis 2, the right trigger
			// axis 5, the right stick axes 3 and 4, and the d-pad axes 6 and 7. Stick clicks are
			// buttons 9 and 10, Start is 7, Back is 6 and System is 8. CenterRight and CenterLeft
			// repeat the Start and Back buttons, so a press on 7 or 6 matches two logical keys.
			// The left stick reverses down, while the d-pad and right stick reverse up.
			m_ButtonDatas = new System.Collections.Generic.Dictionary<EasyKeyCode, ButtonData>
			{
				{ EasyKeyCode.ActionRight	, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton1 } },
				{ EasyKeyCode.ActionDown	, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton0 } },
				{ EasyKeyCode.ActionLeft	, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton2 } },
				{ EasyKeyCode.ActionUp		, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton3 } },

				{ EasyKeyCode.ShoulderTopRight, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton5 } },
				{ EasyKeyCode.ShoulderTopLeft, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton4 } },
				{ EasyKeyCode.ShoulderBottomRight, new ButtonData{ type = ButtonType.Axis , axisNumber = 5 , range = 1f } },
				{ EasyKeyCode.ShoulderBottomLeft, new ButtonData{ type = ButtonType.Axis , axisNumber = 2, range = 1f } },

				{ EasyKeyCode.DPadRight		, new ButtonData{ type = ButtonType.Axis , axisNumber = 6, range = 1f } },
				{ EasyKeyCode.DPadDown		, new ButtonData{ type = ButtonType.Axis , axisNumber = 7 , range = 1f } },
				{ EasyKeyCode.DPadLeft		, new ButtonData{ type = ButtonType.Axis , axisNumber = 6 , range = 1f , isReverse = true } },
				{ EasyKeyCode.DPadUp		, new ButtonData{ type = ButtonType.Axis , axisNumber = 7 , range = 1f , isReverse = true } },

				{ EasyKeyCode.RightStick, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton10 } },
				{ EasyKeyCode.RightStickRight	, new ButtonData{ type = ButtonType.Axis , axisNumber = 3, range = 1f } },
				{ EasyKeyCode.RightStickDown	, new ButtonData{ type = ButtonType.Axis , axisNumber = 4, range = 1f } },
				{ EasyKeyCode.RightStickLeft	, new ButtonData{ type = ButtonType.Axis , axisNumber = 3 , range = 1f , isReverse = true } },
				{ EasyKeyCode.RightStickUp		, new ButtonData{ type = ButtonType.Axis , axisNumber = 4 , range = 1f , isReverse = true } },

				{ EasyKeyCode.LeftStick, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton9 } },
				{ EasyKeyCode.LeftStickRight	, new ButtonData{ type = ButtonType.Axis , axisNumber = 0 , range = 1f } },
				{ EasyKeyCode.LeftStickDown		, new ButtonData{ type = ButtonType.Axis , axisNumber = 1 , range = 1f , isReverse = true } },
				{ EasyKeyCode.LeftStickLeft		, new ButtonData{ type = ButtonType.Axis , axisNumber = 0 , range = 1f , isReverse = true } },
				{ EasyKeyCode.LeftStickUp		, new ButtonData{ type = ButtonType.Axis , axisNumber = 1 , range = 1f } },

				{ EasyKeyCode.Start, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton7 } },
				{ EasyKeyCode.Back, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton6 } },
				{ EasyKeyCode.System, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton8 } },


				{ EasyKeyCode.CenterRight, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton7 } },
				{ EasyKeyCode.CenterLeft, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton6 } },
			};
		}
	}
}
