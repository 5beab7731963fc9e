/*
 * Maps Xbox 360 and compatible pads on Windows to logical inputs. Face buttons, shoulders, stick
 * clicks, Start and Back are buttons, and the triggers, d-pad and sticks are axes. Ten device
 * names share one table. The constructor sets the inherited platform, name and table fields
 * together.
 */
using UnityEngine;

namespace UnityEngine.UI.Menu
{
	public class GamepadConverter_XBOX360_Windows : IGamepadConverter
	{
		public GamepadConverter_XBOX360_Windows()
		{
			m_SupportingPlatforms = new[]{ "Windows" };
			// Every name here gets the same bindings. Two entries differ only in whether
			// "Controller" or "XBOX 360 For Windows" sits inside the parentheses.
			m_GamepadNames = new[]
			{
				"Controller (Afterglow Gamepad for Xbox 360)",
				"Controller (Batarang wired controller (XBOX))",
				"Controller (Gamepad for Xbox 360)",
				"Controller (Infinity Controller 360)",
				"Controller (MLG GamePad for Xbox 360)",
				"Controller (Rock Candy Gamepad for Xbox 360)",
				"Controller (XBOX 360 For Windows)",
				"Controller (Xbox 360 Wireless Receiver for Windows)",
				"Controller (Xbox Airflo wired controller)",
				"XBOX 360 For Windows (Controller)"
			};
			// The triggers use their own axes, 9 for right and 8 for left, each with range 1 and
			// no reversal. The d-pad sits on axes 5 and 6 and reverses left and down, so up is the
			// unreversed direction on axis 6. The right stick, on 3 and 4, reverses left and up,
			// and the left stick, on 0 and 1, reverses left and down. Stick clicks are 8 (left)
			// and 9 (right). Start is button 7 and Back is 6, and CenterRight and CenterLeft reuse
			// those same two buttons. No System entry is listed.
			m_ButtonDatas = new System.Collections.Generic.Dictionary<EasyKeyCode, ButtonData>
			{
				{ EasyKeyCode.ActionRight	, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton1 } },
				{ EasyKeyCode.ActionDown	, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton0 } },
				{ EasyKeyCode.ActionLeft	, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton2 } },
				{ EasyKeyCode.ActionUp		, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton3 } },

				{ EasyKeyCode.ShoulderTopRight, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton5 } },
				{ EasyKeyCode.ShoulderTopLeft, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton4 } },
				{ EasyKeyCode.ShoulderBottomRight, new ButtonData{ type = ButtonType.Axis , axisNumber = 9, range = 1f } },
				{ EasyKeyCode.ShoulderBottomLeft, new ButtonData{ type = ButtonType.Axis , axisNumber = 8, range = 1f } },

				{ EasyKeyCode.DPadRight		, new ButtonData{ type = ButtonType.Axis , axisNumber = 5, range = 1f } },
				{ EasyKeyCode.DPadDown		, new ButtonData{ type = ButtonType.Axis , axisNumber = 6 , range = 1f , isReverse = true } },
				{ EasyKeyCode.DPadLeft		, new ButtonData{ type = ButtonType.Axis , axisNumber = 5 , range = 1f , isReverse = true } },
				{ EasyKeyCode.DPadUp		, new ButtonData{ type = ButtonType.Axis , axisNumber = 6 , range = 1f } },

				{ EasyKeyCode.RightStick, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton9 } },
				{ EasyKeyCode.RightStickRight	, new ButtonData{ type = ButtonType.Axis , axisNumber = 3, range = 1f } },
				{ EasyKeyCode.RightStickDown	, new ButtonData{ type = ButtonType.Axis , axisNumber = 4, range = 1f } },
				{ EasyKeyCode.RightStickLeft	, new ButtonData{ type = ButtonType.Axis , axisNumber = 3 , range = 1f , isReverse = true } },
				{ EasyKeyCode.RightStickUp		, new ButtonData{ type = ButtonType.Axis , axisNumber = 4 , range = 1f , isReverse = true } },

				{ EasyKeyCode.LeftStick, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton8 } },
				{ EasyKeyCode.LeftStickRight	, new ButtonData{ type = ButtonType.Axis , axisNumber = 0 , range = 1f } },
				{ EasyKeyCode.LeftStickDown		, new ButtonData{ type = ButtonType.Axis , axisNumber = 1 , range = 1f , isReverse = true } },
				{ EasyKeyCode.LeftStickLeft		, new ButtonData{ type = ButtonType.Axis , axisNumber = 0 , range = 1f , isReverse = true } },
				{ EasyKeyCode.LeftStickUp		, new ButtonData{ type = ButtonType.Axis , axisNumber = 1 , range = 1f } },

				{ EasyKeyCode.Start, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton7 } },
				{ EasyKeyCode.Back, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton6 } },


				{ EasyKeyCode.CenterRight, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton7 } },
				{ EasyKeyCode.CenterLeft, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton6 } },
			};
		}
	}
}
