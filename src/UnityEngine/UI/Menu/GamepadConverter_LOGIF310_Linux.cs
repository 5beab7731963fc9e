/*
 * Defines the EasyKeyCode mapping for one gamepad on Linux. The constructor assigns three
 * inherited members: the platform list, the device name list, and a ButtonData dictionary of Key
 * entries (JoystickButton KeyCodes) and Axis entries (axis index, range 1.0, optional isReverse).
 * No System.Collections.Generic directive is present, so the dictionary type is written with its
 * full namespace. The class declares nothing besides the constructor. Its whole effect is the data
 * it leaves in those members.
 */
using UnityEngine;

namespace UnityEngine.UI.Menu
{
	/// <summary>
	/// The same device name string is used by the OS X class of the other mode; here the platform
	/// is Linux and the numbering differs.
	/// </summary>
	public class GamepadConverter_LOGIF310_Linux : IGamepadConverter
	{
		/// <summary>
		/// All mapping state is set in this one constructor and built fresh for each instance.
		/// </summary>
		public GamepadConverter_LOGIF310_Linux()
		{
			// One platform string, "Linux".
			m_SupportingPlatforms = new string[]
			{ 
				"Linux",
			};

			// The single device name accepted by this table.
			m_GamepadNames = new string[]
			{ 
				"Logitech Gamepad F310",
			};

			// The collection initializer rejects a duplicate EasyKeyCode with ArgumentException at
			// construction. Shared KeyCodes are fine, and Start/CenterRight use JoystickButton7
			// while Back/CenterLeft use JoystickButton8. The lower shoulders read axes 2 (left)
			// and 5 (right), and the right-stick axes 3 and 4 sit between them. The D-pad uses
			// axes 6 and 7, with Left and Up flagged isReverse. The stick clicks are buttons 9
			// (left) and 10 (right). The only table difference from the Linux class for the other
			// model is the Back/CenterLeft button.
			m_ButtonDatas = new System.Collections.Generic.Dictionary<EasyKeyCode, ButtonData>()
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
				{ EasyKeyCode.Back            , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton8 , } }	,
				{ EasyKeyCode.CenterRight     , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton7 , } }	,
				{ EasyKeyCode.CenterLeft      , new ButtonData() { type = ButtonType.Key , key = KeyCode.JoystickButton8 , } }	,
			};
		}
	}
}
