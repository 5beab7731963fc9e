/*
 * Describes one gamepad layout for the Windows platform by filling three inherited members in the
 * constructor. Those members are the platform strings, the accepted device names, and a dictionary
 * from each EasyKeyCode to a ButtonData. Key-type entries point at a JoystickButton KeyCode.
 * Axis-type entries give an axis index, a range of 1.0 and, for one of each pair of directions,
 * isReverse. No methods are declared, so the class is pure configuration, and other code reads
 * these tables.
 */
using UnityEngine;
using System.Collections.Generic;

namespace UnityEngine.UI.Menu
{
	/// <summary>
	/// Shares its button numbers and axis indexes with the OS X class of the same mode; the D-pad
	/// vertical flag is the one table difference.
	/// </summary>
	public class GamepadConverter_LOGIF310ModeD_Windows : IGamepadConverter
	{
		/// <summary>
		/// All three members are assigned in this constructor, so an instance carries a complete
		/// table as soon as it exists.
		/// </summary>
		public GamepadConverter_LOGIF310ModeD_Windows()
		{
			// A single platform entry; the table below applies only where this string is listed.
			m_SupportingPlatforms = new string[]
			{
				"Windows",
			};

			// One device name, stored verbatim as a literal.
			m_GamepadNames = new string[]
			{ 
				"Logitech Dual Action", 
			};

			// Keys must be unique because the collection initializer calls Add; duplicating an
			// EasyKeyCode throws ArgumentException at construction. KeyCodes can be shared, and
			// Start/CenterRight use JoystickButton9 while Back/CenterLeft use JoystickButton8. The
			// D-pad uses axes 4 and 5. On axis 5, DPadDown sets isReverse and DPadUp does not,
			// which is the opposite of the OS X table. The sticks use axes 0–3, and their clicks
			// use buttons 10 (left) and 11 (right). All four shoulders are plain keys, 4 to 7.
			m_ButtonDatas = new Dictionary<EasyKeyCode,ButtonData>()
			{
				{ EasyKeyCode.ActionRight     , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton2 , } }	,
				{ EasyKeyCode.ActionDown      , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton1 , } }	,
				{ EasyKeyCode.ActionLeft      , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton0 , } }	,
				{ EasyKeyCode.ActionUp        , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton3 , } }	,
				{ EasyKeyCode.ShoulderTopRight         , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton5 , } }	,
				{ EasyKeyCode.ShoulderTopLeft          , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton4 , } }	,
				{ EasyKeyCode.ShoulderBottomRight         , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton7 , } }	,
				{ EasyKeyCode.ShoulderBottomLeft          , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton6 , } }	,
				{ EasyKeyCode.DPadRight       , new ButtonData() { type = ButtonType.Axis, axisNumber = 4, range = 1.0f, } }	,
				{ EasyKeyCode.DPadDown        , new ButtonData() { type = ButtonType.Axis, axisNumber = 5, range = 1.0f, isReverse = true , } }	,
				{ EasyKeyCode.DPadLeft        , new ButtonData() { type = ButtonType.Axis, axisNumber = 4, range = 1.0f, isReverse = true , } }	,
				{ EasyKeyCode.DPadUp          , new ButtonData() { type = ButtonType.Axis, axisNumber = 5, range = 1.0f, } }	,
				{ EasyKeyCode.RightStick              , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton11 , } }	,
				{ EasyKeyCode.RightStickRight , new ButtonData() { type = ButtonType.Axis, axisNumber = 2, range = 1.0f, } }	,
				{ EasyKeyCode.RightStickDown  , new ButtonData() { type = ButtonType.Axis, axisNumber = 3, range = 1.0f, } }	,
				{ EasyKeyCode.RightStickLeft  , new ButtonData() { type = ButtonType.Axis, axisNumber = 2, range = 1.0f, isReverse = true , } }	,
				{ EasyKeyCode.RightStickUp    , new ButtonData() { type = ButtonType.Axis, axisNumber = 3, range = 1.0f, isReverse = true , } }	,
				{ EasyKeyCode.LeftStick                 , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton10 , } }	,
				{ EasyKeyCode.LeftStickRight  , new ButtonData() { type = ButtonType.Axis, axisNumber = 0, range = 1.0f, } }	,
				{ EasyKeyCode.LeftStickDown   , new ButtonData() { type = ButtonType.Axis, axisNumber = 1, range = 1.0f, isReverse = true , } }	,
				{ EasyKeyCode.LeftStickLeft   , new ButtonData() { type = ButtonType.Axis, axisNumber = 0, range = 1.0f, isReverse = true , } }	,
				{ EasyKeyCode.LeftStickUp     , new ButtonData() { type = ButtonType.Axis, axisNumber = 1, range = 1.0f, } }	,
				{ EasyKeyCode.Start                          , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton9 , } }	,
				{ EasyKeyCode.Back            , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton8 , } }	,
				{ EasyKeyCode.CenterRight     , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton9 , } }	,
				{ EasyKeyCode.CenterLeft      , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton8 , } }	,
			};
		}
	}
}
