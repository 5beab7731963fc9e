/*
 * Holds the Linux mapping for one gamepad, set entirely in the constructor. It fills the inherited
 * platform list, device name list and ButtonData dictionary. Face buttons and the upper shoulders
 * are keys 0–5, and the lower shoulders, D-pad and sticks are axes 0–7. The class has no methods
 * and no fields of its own, so its only role is to carry this table for other code to read.
 */
using UnityEngine;
using System.Collections.Generic;

namespace UnityEngine.UI.Menu
{
	/// <summary>
	/// Its table matches the Linux class for the other model entry for entry, except that Back and
	/// CenterLeft use JoystickButton6 instead of JoystickButton8.
	/// </summary>
	public class GamepadConverter_LOGIF510_Linux : IGamepadConverter
	{
		/// <summary>
		/// Creates its own arrays and dictionary every time, so instances do not alias each other's
		/// data.
		/// </summary>
		public GamepadConverter_LOGIF510_Linux()
		{
			// Only "Linux" is listed.
			m_SupportingPlatforms = new string[]
			{ 
				"Linux",
			};

			// One device name literal.
			m_GamepadNames = new string[]
			{ 
				"Logitech Gamepad F510",
			};

			// Duplicate EasyKeyCode keys would throw ArgumentException from the initializer's Add
			// calls. The KeyCode pairs Start/CenterRight (JoystickButton7) and Back/CenterLeft
			// (JoystickButton6) repeat on purpose through shared values. The lower shoulders are
			// axes 5 (right) and 2 (left). The D-pad is axes 6 and 7, with DPadLeft and DPadUp
			// flagged isReverse. For the left stick, axis 1 flags Down, and for the right stick,
			// axis 4 flags Up. The stick clicks are buttons 9 and 10.
			m_ButtonDatas = new Dictionary<EasyKeyCode, ButtonData>()
			{
				{ EasyKeyCode.ActionRight     , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton1 , } }	,
				{ EasyKeyCode.ActionDown      , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton0 , } }	,
				{ EasyKeyCode.ActionLeft      , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton2 , } }	,
				{ EasyKeyCode.ActionUp        , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton3 , } }	,
				{ EasyKeyCode.ShoulderTopRight         , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton5 , } }	,
				{ EasyKeyCode.ShoulderTopLeft          , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton4 , } }	,
				{ EasyKeyCode.ShoulderBottomRight      , new ButtonData() { type = ButtonType.Axis, axisNumber = 5, range = 1.0f, } }	,
				{ EasyKeyCode.ShoulderBottomLeft       , new ButtonData() { type = ButtonType.Axis, axisNumber = 2, range = 1.0f, } }	,
				{ EasyKeyCode.DPadRight       , new ButtonData() { type = ButtonType.Axis, axisNumber = 6, range = 1.0f, } }	,
				{ EasyKeyCode.DPadDown        , new ButtonData() { type = ButtonType.Axis, axisNumber = 7, range = 1.0f, } }	,
				{ EasyKeyCode.DPadLeft        , new ButtonData() { type = ButtonType.Axis, axisNumber = 6, range = 1.0f, isReverse = true , } }	,
				{ EasyKeyCode.DPadUp          , new ButtonData() { type = ButtonType.Axis, axisNumber = 7, range = 1.0f, isReverse = true , } }	,
				{ EasyKeyCode.RightStick              , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton10 , } }	,
				{ EasyKeyCode.RightStickRight , new ButtonData() { type = ButtonType.Axis, axisNumber = 3, range = 1.0f, } }	,
				{ EasyKeyCode.RightStickDown  , new ButtonData() { type = ButtonType.Axis, axisNumber = 4, range = 1.0f, } }	,
				{ EasyKeyCode.RightStickLeft  , new ButtonData() { type = ButtonType.Axis, axisNumber = 3, range = 1.0f, isReverse = true , } }	,
				{ EasyKeyCode.RightStickUp    , new ButtonData() { type = ButtonType.Axis, axisNumber = 4, range = 1.0f, isReverse = true , } }	,
				{ EasyKeyCode.LeftStick                 , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton9 , } }	,
				{ EasyKeyCode.LeftStickRight  , new ButtonData() { type = ButtonType.Axis, axisNumber = 0, range = 1.0f, } }	,
				{ EasyKeyCode.LeftStickDown   , new ButtonData() { type = ButtonType.Axis, axisNumber = 1, range = 1.0f, isReverse = true , } }	,
				{ EasyKeyCode.LeftStickLeft   , new ButtonData() { type = ButtonType.Axis, axisNumber = 0, range = 1.0f, isReverse = true , } }	,
				{ EasyKeyCode.LeftStickUp     , new ButtonData() { type = ButtonType.Axis, axisNumber = 1, range = 1.0f, } }	,
				{ EasyKeyCode.Start                          , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton7 , } }	,
				{ EasyKeyCode.Back            , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton6 , } }	,
				{ EasyKeyCode.CenterRight     , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton7 , } }	,
				{ EasyKeyCode.CenterLeft      , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton6 , } }	,
			};
		}
	}
}
