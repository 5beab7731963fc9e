/*
 * Maps one gamepad's Unity inputs onto EasyKeyCode values for Windows. The constructor sets the
 * inherited platform list, device name list and ButtonData dictionary. All four shoulders and the
 * face, stick-click, Start and Select buttons are keys. The D-pad and sticks are axes. There is no
 * Back entry; Select on JoystickButton8 takes that place in the table. No other members are
 * declared.
 */
using UnityEngine;
using System.Collections.Generic;

namespace UnityEngine.UI.Menu
{
	/// <summary>
	/// The face buttons here run Up 0, Right 1, Down 2, Left 3, a different order from every other
	/// table shown.
	/// </summary>
	public class GamepadConverter_iGOTA_Windows : IGamepadConverter
	{
		/// <summary>
		/// Each construction builds independent tables.
		/// </summary>
		public GamepadConverter_iGOTA_Windows()
		{
			// One platform string, "Windows".
			m_SupportingPlatforms = new string[]
			{ 
				"Windows", 
			};

			// The trailing spaces are part of the literal; the device name string is exactly these
			// characters, spaces included.
			m_GamepadNames = new string[]
			{ 
				"USB Joystick          ", 
			};

			// The initializer throws ArgumentException if an EasyKeyCode is added twice. KeyCodes
			// may be shared, and Start/CenterRight use JoystickButton9 while Select/CenterLeft use
			// JoystickButton8. The D-pad entries read axes 0 and 1 with the same isReverse flags
			// as the left-stick entries. So, for example, DPadRight and LeftStickRight both
			// describe axis 0, unflagged, with range 1.0. The right stick uses axes 3 and 4, with
			// Left and Up flagged. The stick clicks are buttons 10 (left) and 11 (right).
			m_ButtonDatas = new Dictionary<EasyKeyCode,ButtonData>()
			{
				{ EasyKeyCode.ActionRight     , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton1 , } }	,
				{ EasyKeyCode.ActionDown      , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton2 , } }	,
				{ EasyKeyCode.ActionLeft      , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton3 , } }	,
				{ EasyKeyCode.ActionUp        , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton0 , } }	,
				{ EasyKeyCode.ShoulderTopRight         , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton5 , } }	,
				{ EasyKeyCode.ShoulderTopLeft          , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton4 , } }	,
				{ EasyKeyCode.ShoulderBottomRight         , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton7 , } }	,
				{ EasyKeyCode.ShoulderBottomLeft          , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton6 , } }	,
				{ EasyKeyCode.DPadRight       , new ButtonData() { type = ButtonType.Axis, axisNumber = 0, range = 1.0f, } }	,
				{ EasyKeyCode.DPadDown        , new ButtonData() { type = ButtonType.Axis, axisNumber = 1, range = 1.0f, isReverse = true , } }	,
				{ EasyKeyCode.DPadLeft        , new ButtonData() { type = ButtonType.Axis, axisNumber = 0, range = 1.0f, isReverse = true , } }	,
				{ EasyKeyCode.DPadUp          , new ButtonData() { type = ButtonType.Axis, axisNumber = 1, range = 1.0f, } }	,
				{ EasyKeyCode.RightStick              , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton11 , } }	,
				{ EasyKeyCode.RightStickRight , new ButtonData() { type = ButtonType.Axis, axisNumber = 3, range = 1.0f, } }	,
				{ EasyKeyCode.RightStickDown  , new ButtonData() { type = ButtonType.Axis, axisNumber = 4, range = 1.0f, } }	,
				{ EasyKeyCode.RightStickLeft  , new ButtonData() { type = ButtonType.Axis, axisNumber = 3, range = 1.0f, isReverse = true , } }	,
				{ EasyKeyCode.RightStickUp    , new ButtonData() { type = ButtonType.Axis, axisNumber = 4, range = 1.0f, isReverse = true , } }	,
				{ EasyKeyCode.LeftStick                 , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton10 , } }	,
				{ EasyKeyCode.LeftStickRight  , new ButtonData() { type = ButtonType.Axis, axisNumber = 0, range = 1.0f, } }	,
				{ EasyKeyCode.LeftStickDown   , new ButtonData() { type = ButtonType.Axis, axisNumber = 1, range = 1.0f, isReverse = true , } }	,
				{ EasyKeyCode.LeftStickLeft   , new ButtonData() { type = ButtonType.Axis, axisNumber = 0, range = 1.0f, isReverse = true , } }	,
				{ EasyKeyCode.LeftStickUp     , new ButtonData() { type = ButtonType.Axis, axisNumber = 1, range = 1.0f, } }	,
				{ EasyKeyCode.Start                          , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton9 , } }	,
				{ EasyKeyCode.Select  , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton8 , } }	,
				{ EasyKeyCode.CenterRight  , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton9 , } }	,
				{ EasyKeyCode.CenterLeft   , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton8 , } }	,
			};
		}
	}
}
