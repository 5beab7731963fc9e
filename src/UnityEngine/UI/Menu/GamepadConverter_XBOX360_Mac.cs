/*
 * Maps Xbox 360 and compatible pads on OS X to logical inputs using buttons 5 to 19, whereas the
 * other profiles here stay at button 12 or below. The d-pad is four separate buttons rather than
 * axes. The triggers are axes described by normalValue and range. The constructor assigns the
 * inherited platform, name and table fields.
 */
using UnityEngine;

namespace UnityEngine.UI.Menu
{
	public class GamepadConverter_XBOX360_Mac : IGamepadConverter
	{
		public GamepadConverter_XBOX360_Mac()
		{
			m_SupportingPlatforms = new[]{ "OS X" };
			// All six listed names share this one table.
			m_GamepadNames = new[]
			{
				"©Microsoft Corporation Controller",
				"©Microsoft Corporation Xbox Original Wired Controller",
				"Mad Catz, Inc. Mad Catz FPS Pro GamePad",
				"Mad Catz, Inc. MadCatz Call of Duty GamePad",
				"Microsoft Wireless 360 Controller",
				""
			};//空っぽは vid & pid が認識不能だった場合
			// Both triggers set normalValue to -1 and range to 2, unlike the range-1 axes
			// elsewhere; read as a span from -1, that range ends at 1 (-1 + 2). D-pad buttons are
			// 5 up, 6 down, 7 left and 8 right. Face buttons are 16 to 19 in down, right, left, up
			// order, and the top shoulders are 13 (left) and 14 (right). Stick clicks are 11
			// (left) and 12 (right), Start is 9, Back is 10 and System is 15, with CenterRight and
			// CenterLeft reusing 9 and 10. The right stick reverses left and up, and the left
			// stick reverses left and down.
			m_ButtonDatas = new System.Collections.Generic.Dictionary<EasyKeyCode, ButtonData>
			{
				{ EasyKeyCode.ActionRight	, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton17 } },
				{ EasyKeyCode.ActionDown	, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton16 } },
				{ EasyKeyCode.ActionLeft	, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton18 } },
				{ EasyKeyCode.ActionUp		, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton19 } },

				{ EasyKeyCode.ShoulderTopRight, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton14 } },
				{ EasyKeyCode.ShoulderTopLeft, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton13 } },
				{ EasyKeyCode.ShoulderBottomRight, new ButtonData{ type = ButtonType.Axis , axisNumber = 5 , normalValue = -1f , range = 2f } },
				{ EasyKeyCode.ShoulderBottomLeft, new ButtonData{ type = ButtonType.Axis , axisNumber = 4, normalValue = -1f ,  range = 2f } },

				{ EasyKeyCode.DPadRight		, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton8 } },
				{ EasyKeyCode.DPadDown		, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton6 } },
				{ EasyKeyCode.DPadLeft		, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton7 } },
				{ EasyKeyCode.DPadUp		, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton5 } },

				{ EasyKeyCode.RightStick, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton12 } },
				{ EasyKeyCode.RightStickRight	, new ButtonData{ type = ButtonType.Axis , axisNumber = 2 , range = 1f } },
				{ EasyKeyCode.RightStickDown	, new ButtonData{ type = ButtonType.Axis , axisNumber = 3 , range = 1f } },
				{ EasyKeyCode.RightStickLeft	, new ButtonData{ type = ButtonType.Axis , axisNumber = 2 , range = 1f , isReverse = true } },
				{ EasyKeyCode.RightStickUp		, new ButtonData{ type = ButtonType.Axis , axisNumber = 3 , range = 1f , isReverse = true } },

				{ EasyKeyCode.LeftStick, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton11 } },
				{ EasyKeyCode.LeftStickRight	, new ButtonData{ type = ButtonType.Axis , axisNumber = 0 , range = 1f } },
				{ EasyKeyCode.LeftStickDown		, new ButtonData{ type = ButtonType.Axis , axisNumber = 1 , range = 1f , isReverse = true } },
				{ EasyKeyCode.LeftStickLeft		, new ButtonData{ type = ButtonType.Axis , axisNumber = 0 , range = 1f , isReverse = true } },
				{ EasyKeyCode.LeftStickUp		, new ButtonData{ type = ButtonType.Axis , axisNumber = 1 , range = 1f } },

				{ EasyKeyCode.Start, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton9 } },
				{ EasyKeyCode.Back, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton10 } },
				{ EasyKeyCode.System, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton15 } },


				{ EasyKeyCode.CenterRight, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton9 } },
				{ EasyKeyCode.CenterLeft, new ButtonData{ type = ButtonType.Key , key = KeyCode.JoystickButton10 } },
			};
		}
	}
}
