/*
 * Supplies the EasyKeyCode table for one gamepad under Windows. As in the sibling converters, the
 * constructor fills inherited members with a platform name, a device name and a dictionary of
 * ButtonData. This layout puts the face buttons on JoystickButton0–3 and the upper shoulders on 4
 * and 5. It reads the lower shoulders, the D-pad and both sticks as axes, using indexes 0 through
 * 9. The class has no other members, so it acts only as data for whatever code consults
 * IGamepadConverter instances.
 */
using UnityEngine;
using System.Collections.Generic;

namespace UnityEngine.UI.Menu
{
	/// <summary>
	/// Unlike the OS X class for the same mode, it reads the lower shoulders and the D-pad as axes
	/// rather than keys, and it uses low button numbers.
	/// </summary>
	public class GamepadConverter_LOGIF310ModeX_Windows : IGamepadConverter
	{
		/// <summary>
		/// Builds new tables per instance; nothing is shared between instances.
		/// </summary>
		public GamepadConverter_LOGIF310ModeX_Windows()
		{
			// One platform string, "Windows".
			m_SupportingPlatforms = new string[]
			{
				"Windows",
			};

			// The accepted device name, a single literal.
			m_GamepadNames = new string[]
			{ 
				"Controller (Gamepad F310)" , 
			};

			// Each EasyKeyCode may be added only once, or the initializer throws ArgumentException
			// when this runs. Start and CenterRight both map to JoystickButton7, and Back and
			// CenterLeft both map to JoystickButton6. The lower shoulders are axes 9 (right) and 8
			// (left), and neither uses isReverse. The D-pad horizontal is axis 5 and the vertical
			// is axis 6. DPadDown and DPadLeft carry isReverse. The right stick uses axes 3 and 4,
			// with Left and Up flagged. The stick clicks are buttons 8 (left) and 9 (right).
			m_ButtonDatas = new Dictionary<EasyKeyCode,ButtonData>()
			{
				{ EasyKeyCode.ActionRight     , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton1 , } }	,
				{ EasyKeyCode.ActionDown      , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton0 , } }	,
				{ EasyKeyCode.ActionLeft      , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton2 , } }	,
				{ EasyKeyCode.ActionUp        , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton3 , } }	,
				{ EasyKeyCode.ShoulderTopRight         , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton5 , } }	,
				{ EasyKeyCode.ShoulderTopLeft          , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton4 , } }	,
				{ EasyKeyCode.ShoulderBottomRight      , new ButtonData() { type = ButtonType.Axis, axisNumber = 9, range = 1.0f, } }	,
				{ EasyKeyCode.ShoulderBottomLeft       , new ButtonData() { type = ButtonType.Axis, axisNumber = 8, range = 1.0f, } }	,
				{ EasyKeyCode.DPadRight       , new ButtonData() { type = ButtonType.Axis, axisNumber = 5, range = 1.0f, } }	,
				{ EasyKeyCode.DPadDown        , new ButtonData() { type = ButtonType.Axis, axisNumber = 6, range = 1.0f, isReverse = true , } }	,
				{ EasyKeyCode.DPadLeft        , new ButtonData() { type = ButtonType.Axis, axisNumber = 5, range = 1.0f, isReverse = true , } }	,
				{ EasyKeyCode.DPadUp          , new ButtonData() { type = ButtonType.Axis, axisNumber = 6, range = 1.0f, } }	,
				{ EasyKeyCode.RightStick              , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton9 , } }	,
				{ EasyKeyCode.RightStickRight , new ButtonData() { type = ButtonType.Axis, axisNumber = 3, range = 1.0f, } }	,
				{ EasyKeyCode.RightStickDown  , new ButtonData() { type = ButtonType.Axis, axisNumber = 4, range = 1.0f, } }	,
				{ EasyKeyCode.RightStickLeft  , new ButtonData() { type = ButtonType.Axis, axisNumber = 3, range = 1.0f, isReverse = true , } }	,
				{ EasyKeyCode.RightStickUp    , new ButtonData() { type = ButtonType.Axis, axisNumber = 4, range = 1.0f, isReverse = true , } }	,
				{ EasyKeyCode.LeftStick                 , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton8 , } }	,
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
