/*
 * Gives the EasyKeyCode mapping for one gamepad on OS X, and it is set up entirely in the
 * constructor. Three inherited members are replaced: the platform list, the device name list, and
 * a ButtonData dictionary. Most entries are Key entries pointing at high JoystickButton numbers (5
 * through 19). The sticks and the two lower shoulders are Axis entries. The lower shoulders alone
 * also set normalValue and use range 2.0. Nothing else is declared, so any code turning these
 * entries into input lives elsewhere.
 */
using UnityEngine;
using System.Collections.Generic;

namespace UnityEngine.UI.Menu
{
	/// <summary>
	/// This device name string also appears in the Linux class for the same pad, and the two tables
	/// differ in platform string and in nearly every button number.
	/// </summary>
	public class GamepadConverter_LOGIF310ModeX_Mac : IGamepadConverter
	{
		/// <summary>
		/// No parameters; each instance gets its own freshly built arrays and dictionary.
		/// </summary>
		public GamepadConverter_LOGIF310ModeX_Mac()
		{
			// Only "OS X" is listed, so this table is tied to that one platform.
			m_SupportingPlatforms = new string[]
			{
				"OS X",
			};

			// The single accepted device name, as a literal.
			m_GamepadNames = new string[]
			{
				"Logitech Gamepad F310",
			};

			// A repeated EasyKeyCode would make the collection initializer throw ArgumentException
			// during construction. Repeated KeyCodes are allowed: Start/CenterRight share
			// JoystickButton9, and Back/CenterLeft share JoystickButton10. The D-pad here is four
			// separate keys (buttons 5–8), not an axis pair. ShoulderBottomRight and
			// ShoulderBottomLeft read axes 5 and 4 with normalValue = -1.0 and range = 2.0, and
			// they are the only entries in these tables to set normalValue. System on
			// JoystickButton15 appears in no other table shown. The stick clicks are buttons 11
			// (left) and 12 (right).
			m_ButtonDatas = new Dictionary<EasyKeyCode,ButtonData>()
			{
				{ EasyKeyCode.ActionRight     , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton17 , } }	,
				{ EasyKeyCode.ActionDown      , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton16 , } }	,
				{ EasyKeyCode.ActionLeft      , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton18 , } }	,
				{ EasyKeyCode.ActionUp        , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton19 , } }	,
				{ EasyKeyCode.ShoulderTopRight         , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton14 , } }	,
				{ EasyKeyCode.ShoulderTopLeft          , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton13 , } }	,
				{ EasyKeyCode.ShoulderBottomRight      , new ButtonData() { type = ButtonType.Axis, axisNumber = 5, normalValue = -1.0f, range = 2.0f, } }	,
				{ EasyKeyCode.ShoulderBottomLeft       , new ButtonData() { type = ButtonType.Axis, axisNumber = 4, normalValue = -1.0f, range = 2.0f, } }	,
				{ EasyKeyCode.DPadRight       , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton8 , } }	,
				{ EasyKeyCode.DPadDown        , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton6 , } }	,
				{ EasyKeyCode.DPadLeft        , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton7 , } }	,
				{ EasyKeyCode.DPadUp          , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton5 , } }	,
				{ EasyKeyCode.RightStick              , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton12 , } }	,
				{ EasyKeyCode.RightStickRight , new ButtonData() { type = ButtonType.Axis, axisNumber = 2, range = 1.0f, } }	,
				{ EasyKeyCode.RightStickDown  , new ButtonData() { type = ButtonType.Axis, axisNumber = 3, range = 1.0f, } }	,
				{ EasyKeyCode.RightStickLeft  , new ButtonData() { type = ButtonType.Axis, axisNumber = 2, range = 1.0f, isReverse = true , } }	,
				{ EasyKeyCode.RightStickUp    , new ButtonData() { type = ButtonType.Axis, axisNumber = 3, range = 1.0f, isReverse = true , } }	,
				{ EasyKeyCode.LeftStick                 , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton11 , } }	,
				{ EasyKeyCode.LeftStickRight  , new ButtonData() { type = ButtonType.Axis, axisNumber = 0, range = 1.0f, } }	,
				{ EasyKeyCode.LeftStickDown   , new ButtonData() { type = ButtonType.Axis, axisNumber = 1, range = 1.0f, isReverse = true , } }	,
				{ EasyKeyCode.LeftStickLeft   , new ButtonData() { type = ButtonType.Axis, axisNumber = 0, range = 1.0f, isReverse = true , } }	,
				{ EasyKeyCode.LeftStickUp     , new ButtonData() { type = ButtonType.Axis, axisNumber = 1, range = 1.0f, } }	,
				{ EasyKeyCode.Start                          , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton9 , } }	,
				{ EasyKeyCode.Back            , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton10 , } }	,
				{ EasyKeyCode.System  , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton15 , } }	,
				{ EasyKeyCode.CenterRight     , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton9 , } }	,
				{ EasyKeyCode.CenterLeft      , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton10 , } }	,
			};
		}
	}
}
