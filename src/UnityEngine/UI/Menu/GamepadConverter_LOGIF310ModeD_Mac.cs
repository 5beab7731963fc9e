/*
 * Maps one gamepad's raw Unity inputs onto the EasyKeyCode set for the OS X platform. The
 * constructor does all the work. It overwrites three inherited members: a platform string array, a
 * device name array, and a dictionary of ButtonData records. Each record is one of two kinds: a
 * Key entry names a JoystickButton KeyCode, and an Axis entry names an axis index, a range and an
 * optional isReverse flag. The class defines no methods and keeps no other state, so reading input
 * from these entries happens outside this class.
 */
using UnityEngine;
using System.Collections.Generic;

namespace UnityEngine.UI.Menu
{
	/// <summary>
	/// Matches the Windows class of the same mode except for the device name and for which
	/// direction on axis 5 sets isReverse: here it is DPadUp, there it is DPadDown.
	/// </summary>
	public class GamepadConverter_LOGIF310ModeD_Mac : IGamepadConverter
	{
		/// <summary>
		/// The arrays and the dictionary are created anew on every construction, so two instances
		/// never share them.
		/// </summary>
		public GamepadConverter_LOGIF310ModeD_Mac()
		{
			// Lists a single platform string; further platforms would be extra elements sharing
			// this one button table.
			m_SupportingPlatforms = new string[]
			{
				"OS X",
			};

			// The device name is a plain literal and is kept exactly as written, repeated word
			// included.
			m_GamepadNames = new string[]
			{ 
				"Logitech Logitech Dual Action", 
			};

			// Built with a collection initializer, so each EasyKeyCode key may appear only once; a
			// second entry for the same key throws ArgumentException when the constructor runs.
			// Values may repeat: Start and CenterRight both read JoystickButton9, and Back and
			// CenterLeft both read JoystickButton8. Each axis feeds two opposite entries. For
			// example, axis 4 gives DPadRight unflagged and DPadLeft with isReverse = true. On the
			// left stick, Down carries the flag on axis 1, while on the right stick, Up carries it
			// on axis 3.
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
				{ EasyKeyCode.DPadDown        , new ButtonData() { type = ButtonType.Axis, axisNumber = 5, range = 1.0f, } }	,
				{ EasyKeyCode.DPadLeft        , new ButtonData() { type = ButtonType.Axis, axisNumber = 4, range = 1.0f, isReverse = true, } }	,
				{ EasyKeyCode.DPadUp          , new ButtonData() { type = ButtonType.Axis, axisNumber = 5, range = 1.0f, isReverse = true, } }	,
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
