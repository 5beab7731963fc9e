/*
 * Declares per-controller input tables that turn the menu's abstract EasyKeyCode buttons into
 * concrete joystick buttons and axes for one named device on one platform. Each class is only a
 * constructor that fills three inherited fields: the platforms it applies to, the device names it
 * applies to, and a dictionary from EasyKeyCode to ButtonData. A ButtonData is either a Key entry
 * naming a KeyCode.JoystickButtonN, or an Axis entry naming an axis number and a range, sometimes
 * with isReverse. Each stick and d-pad axis is listed twice, once plain and once with isReverse
 * for the opposite direction. Tables for related hardware differ in only a few numbers, so an edit
 * to one does not carry over to the others.
 */
namespace UnityEngine.UI.Menu
{
using System.Collections.Generic;

/// <summary>
/// Windows table for the F510 name given below. Its layout matches the Windows F710 ModeX table in
/// every entry except the vertical d-pad sign: here DPadDown is axis 6 plain and DPadUp is axis 6
/// with isReverse, while ModeX has them the other way around.
/// </summary>
public class GamepadConverter_LOGIF510_Windows : IGamepadConverter
{
	/// <summary>
	/// Sets the three inherited fields and nothing else. The class adds no members of its own, so
	/// any behaviour beyond these three values comes from IGamepadConverter.
	/// </summary>
	public GamepadConverter_LOGIF510_Windows()
	{
		// The platform is a single literal string; the tables in this file spell their platforms
		// exactly "Windows", "Linux" and "OS X", and a new table lines up with them only if it
		// reuses one of those spellings.
		m_SupportingPlatforms = new[] { "Windows" };
		// Device name stored verbatim, including parentheses and spacing. Because it is an array
		// element, more names could share this table by adding elements rather than copying the
		// class.
		m_GamepadNames = new[] { "Controller (Rumble Gamepad F510)" };
		// Twenty-six entries, one per EasyKeyCode. The collection initializer calls Add for each
		// pair, so listing the same EasyKeyCode twice throws ArgumentException while this
		// constructor runs. Start and CenterRight both use JoystickButton7, and Back and
		// CenterLeft both use JoystickButton6, so one press answers to two codes. Both bottom
		// shoulders are analogue axes, 9 for the right and 8 for the left, listed only in the
		// plain direction with no isReverse partner.
		m_ButtonDatas = new Dictionary<EasyKeyCode, ButtonData>()
		{
			{ EasyKeyCode.ActionRight, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton1 } },
			{ EasyKeyCode.ActionDown, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton0 } },
			{ EasyKeyCode.ActionLeft, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton2 } },
			{ EasyKeyCode.ActionUp, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton3 } },
			{ EasyKeyCode.ShoulderTopRight, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton5 } },
			{ EasyKeyCode.ShoulderTopLeft, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton4 } },
			{ EasyKeyCode.ShoulderBottomRight, new ButtonData() { type = ButtonType.Axis, axisNumber = 9, range = 1.0f } },
			{ EasyKeyCode.ShoulderBottomLeft, new ButtonData() { type = ButtonType.Axis, axisNumber = 8, range = 1.0f} },
			{ EasyKeyCode.DPadRight, new ButtonData() { type = ButtonType.Axis, axisNumber = 5, range = 1.0f } },
			{ EasyKeyCode.DPadDown, new ButtonData() { type = ButtonType.Axis, axisNumber = 6, range = 1.0f } },
			{ EasyKeyCode.DPadLeft, new ButtonData() { type = ButtonType.Axis, axisNumber = 5, range = 1.0f, isReverse = true } },
			{ EasyKeyCode.DPadUp, new ButtonData() { type = ButtonType.Axis, axisNumber = 6, range = 1.0f, isReverse = true } },
			{ EasyKeyCode.RightStick, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton9 } },
			{ EasyKeyCode.RightStickRight, new ButtonData() { type = ButtonType.Axis, axisNumber = 3, range = 1.0f } },
			{ EasyKeyCode.RightStickDown, new ButtonData() { type = ButtonType.Axis, axisNumber = 4, range = 1.0f } },
			{ EasyKeyCode.RightStickLeft, new ButtonData() { type = ButtonType.Axis, axisNumber = 3, range = 1.0f, isReverse = true } },
			{ EasyKeyCode.RightStickUp, new ButtonData() { type = ButtonType.Axis, axisNumber = 4, range = 1.0f, isReverse = true } },
			{ EasyKeyCode.LeftStick, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton8 } },
			{ EasyKeyCode.LeftStickRight, new ButtonData() { type = ButtonType.Axis, axisNumber = 0, range = 1.0f } },
			{ EasyKeyCode.LeftStickDown, new ButtonData() { type = ButtonType.Axis, axisNumber = 1, range = 1.0f , isReverse = true} },
			{ EasyKeyCode.LeftStickLeft, new ButtonData() { type = ButtonType.Axis, axisNumber = 0, range = 1.0f, isReverse = true } },
			{ EasyKeyCode.LeftStickUp, new ButtonData() { type = ButtonType.Axis, axisNumber = 1, range = 1.0f } },
			{ EasyKeyCode.Start, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton7 } },
			{ EasyKeyCode.Back, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton6} },
			{ EasyKeyCode.CenterRight, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton7 } },
			{ EasyKeyCode.CenterLeft, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton6 } },
		}
		// The initializer fills a temporary dictionary, and the field is assigned only after every
		// Add has succeeded.
		;
	}

}

/// <summary>
/// Linux table for the F710. Compared with the Windows F510 table, the face buttons, bumpers,
/// Start, Back and right-stick axes 3 and 4 stay the same. The d-pad moves to axes 6 and 7, the
/// bottom shoulders to axes 5 (right) and 2 (left), and the stick clicks go up by one to
/// JoystickButton9 (left) and JoystickButton10 (right).
/// </summary>
public class GamepadConverter_LOGIF710_Linux : IGamepadConverter
{
	/// <summary>
	/// Like every constructor here, it takes no arguments and builds fresh arrays and a fresh
	/// dictionary, so no two instances share a table object.
	/// </summary>
	public GamepadConverter_LOGIF710_Linux()
	{
		// Only "Linux" is listed, so this table is tied to that platform string alone. Other
		// classes with F710 in their names cover Windows and macOS separately.
		m_SupportingPlatforms = new[] { "Linux" };
		// Name text is stored exactly as written. The F710 appears under a different name string
		// in each of its other tables.
		m_GamepadNames = new[] { "Logitech Gamepad F710" };
		// Left stick vertical: LeftStickDown is axis 1 with isReverse and LeftStickUp is axis 1
		// plain. The right stick uses the opposite pattern on axis 4, with Down plain and Up
		// reversed. Every table in this file keeps this split, so a single up/down rule cannot be
		// copied from one stick to the other.
		m_ButtonDatas = new Dictionary<EasyKeyCode, ButtonData>()
		{
			{ EasyKeyCode.ActionRight, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton1 } },
			{ EasyKeyCode.ActionDown, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton0 } },
			{ EasyKeyCode.ActionLeft, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton2 } },
			{ EasyKeyCode.ActionUp, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton3 } },
			{ EasyKeyCode.ShoulderTopRight, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton5 } },
			{ EasyKeyCode.ShoulderTopLeft, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton4 } },
			{ EasyKeyCode.ShoulderBottomRight, new ButtonData() { type = ButtonType.Axis, axisNumber = 5, range = 1.0f } },
			{ EasyKeyCode.ShoulderBottomLeft, new ButtonData() { type = ButtonType.Axis, axisNumber = 2, range = 1.0f} },
			{ EasyKeyCode.DPadRight, new ButtonData() { type = ButtonType.Axis, axisNumber = 6, range = 1.0f } },
			{ EasyKeyCode.DPadDown, new ButtonData() { type = ButtonType.Axis, axisNumber = 7, range = 1.0f } },
			{ EasyKeyCode.DPadLeft, new ButtonData() { type = ButtonType.Axis, axisNumber = 6, range = 1.0f, isReverse = true } },
			{ EasyKeyCode.DPadUp, new ButtonData() { type = ButtonType.Axis, axisNumber = 7, range = 1.0f, isReverse = true } },
			{ EasyKeyCode.RightStick, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton10 } },
			{ EasyKeyCode.RightStickRight, new ButtonData() { type = ButtonType.Axis, axisNumber = 3, range = 1.0f } },
			{ EasyKeyCode.RightStickDown, new ButtonData() { type = ButtonType.Axis, axisNumber = 4, range = 1.0f } },
			{ EasyKeyCode.RightStickLeft, new ButtonData() { type = ButtonType.Axis, axisNumber = 3, range = 1.0f, isReverse = true } },
			{ EasyKeyCode.RightStickUp, new ButtonData() { type = ButtonType.Axis, axisNumber = 4, range = 1.0f, isReverse = true } },
			{ EasyKeyCode.LeftStick, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton9 } },
			{ EasyKeyCode.LeftStickRight, new ButtonData() { type = ButtonType.Axis, axisNumber = 0, range = 1.0f } },
			{ EasyKeyCode.LeftStickDown, new ButtonData() { type = ButtonType.Axis, axisNumber = 1, range = 1.0f , isReverse = true} },
			{ EasyKeyCode.LeftStickLeft, new ButtonData() { type = ButtonType.Axis, axisNumber = 0, range = 1.0f, isReverse = true } },
			{ EasyKeyCode.LeftStickUp, new ButtonData() { type = ButtonType.Axis, axisNumber = 1, range = 1.0f } },
			{ EasyKeyCode.Start, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton7 } },
			{ EasyKeyCode.Back, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton6} },
			{ EasyKeyCode.CenterRight, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton7 } },
			{ EasyKeyCode.CenterLeft, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton6} },
		}
		;
	}

}

/// <summary>
/// macOS table for the F710 under the device name below. Face buttons are numbered differently from
/// the Windows F510 and Linux tables: ActionLeft 0, ActionDown 1, ActionRight 2, ActionUp 3. The
/// bottom shoulders are plain buttons 7 (right) and 6 (left), so here they are Key entries rather
/// than axes.
/// </summary>
public class GamepadConverter_LOGIF710_Mac : IGamepadConverter
{
	/// <summary>
	/// No argument or runtime query is involved, so building this instance does not depend on the
	/// connected hardware; it only fills in data.
	/// </summary>
	public GamepadConverter_LOGIF710_Mac()
	{
		// "OS X" includes the space, and every macOS table in this file uses this exact text.
		m_SupportingPlatforms = new[] { "OS X" };
		// Stored verbatim, repeated word included.
		m_GamepadNames = new[] { "Logitech Logitech Cordless RumblePad 2" };
		// Left stick on axes 0 and 1, right stick on 2 and 3, d-pad on 4 and 5, with DPadDown
		// plain and DPadUp reversed on axis 5. Start 9 and Back 8 are shared with CenterRight and
		// CenterLeft. Apart from the vertical d-pad sign, every entry equals the Windows ModeD
		// table.
		m_ButtonDatas = new Dictionary<EasyKeyCode, ButtonData>()
		{
			{ EasyKeyCode.ActionRight, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton2 } },
			{ EasyKeyCode.ActionDown, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton1 } },
			{ EasyKeyCode.ActionLeft, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton0 } },
			{ EasyKeyCode.ActionUp, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton3 } },
			{ EasyKeyCode.ShoulderTopRight, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton5 } },
			{ EasyKeyCode.ShoulderTopLeft, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton4 } },
			{ EasyKeyCode.ShoulderBottomRight, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton7 } },
			{ EasyKeyCode.ShoulderBottomLeft, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton6 } },
			{ EasyKeyCode.DPadRight, new ButtonData() { type = ButtonType.Axis, axisNumber = 4, range = 1.0f } },
			{ EasyKeyCode.DPadDown, new ButtonData() { type = ButtonType.Axis, axisNumber = 5, range = 1.0f } },
			{ EasyKeyCode.DPadLeft, new ButtonData() { type = ButtonType.Axis, axisNumber = 4, range = 1.0f, isReverse = true } },
			{ EasyKeyCode.DPadUp, new ButtonData() { type = ButtonType.Axis, axisNumber = 5, range = 1.0f, isReverse = true } },
			{ EasyKeyCode.RightStick, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton11 } },
			{ EasyKeyCode.RightStickRight, new ButtonData() { type = ButtonType.Axis, axisNumber = 2, range = 1.0f } },
			{ EasyKeyCode.RightStickDown, new ButtonData() { type = ButtonType.Axis, axisNumber = 3, range = 1.0f } },
			{ EasyKeyCode.RightStickLeft, new ButtonData() { type = ButtonType.Axis, axisNumber = 2, range = 1.0f, isReverse = true } },
			{ EasyKeyCode.RightStickUp, new ButtonData() { type = ButtonType.Axis, axisNumber = 3, range = 1.0f, isReverse = true } },
			{ EasyKeyCode.LeftStick, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton10 } },
			{ EasyKeyCode.LeftStickRight, new ButtonData() { type = ButtonType.Axis, axisNumber = 0, range = 1.0f } },
			{ EasyKeyCode.LeftStickDown, new ButtonData() { type = ButtonType.Axis, axisNumber = 1, range = 1.0f , isReverse = true} },
			{ EasyKeyCode.LeftStickLeft, new ButtonData() { type = ButtonType.Axis, axisNumber = 0, range = 1.0f, isReverse = true } },
			{ EasyKeyCode.LeftStickUp, new ButtonData() { type = ButtonType.Axis, axisNumber = 1, range = 1.0f } },
			{ EasyKeyCode.Start, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton9 } },
			{ EasyKeyCode.Back, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton8} },
			{ EasyKeyCode.CenterRight, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton9 } },
			{ EasyKeyCode.CenterLeft, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton8 } },
		}
		;
	}

}

/// <summary>
/// Windows table for the F710 when it reports the name below. It uses the same button and axis
/// numbers as the macOS F710 table, but the vertical d-pad is flipped: DPadDown is axis 5 with
/// isReverse and DPadUp is axis 5 plain.
/// </summary>
public class GamepadConverter_LOGIF710ModeD_Windows : IGamepadConverter
{
	/// <summary>
	/// The order of the three assignments does not matter, because none of them reads another.
	/// </summary>
	public GamepadConverter_LOGIF710ModeD_Windows()
	{
		// Two other classes in this file also list only "Windows". The device name, not the
		// platform, is what separates these tables.
		m_SupportingPlatforms = new[] { "Windows" };
		// The name string is shared word for word with no other table here, although the macOS
		// F710 table's name contains similar words.
		m_GamepadNames = new[] { "Logitech Cordless RumblePad 2" };
		// Stick clicks are JoystickButton10 (left) and JoystickButton11 (right), above Back 8 and
		// Start 9. This table therefore uses all twelve button numbers from 0 to 11, each for at
		// least one EasyKeyCode.
		m_ButtonDatas = new Dictionary<EasyKeyCode, ButtonData>()
		{
			{ EasyKeyCode.ActionRight, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton2 } },
			{ EasyKeyCode.ActionDown, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton1 } },
			{ EasyKeyCode.ActionLeft, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton0 } },
			{ EasyKeyCode.ActionUp, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton3 } },
			{ EasyKeyCode.ShoulderTopRight, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton5 } },
			{ EasyKeyCode.ShoulderTopLeft, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton4 } },
			{ EasyKeyCode.ShoulderBottomRight, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton7 } },
			{ EasyKeyCode.ShoulderBottomLeft, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton6 } },
			{ EasyKeyCode.DPadRight, new ButtonData() { type = ButtonType.Axis, axisNumber = 4, range = 1.0f } },
			{ EasyKeyCode.DPadDown, new ButtonData() { type = ButtonType.Axis, axisNumber = 5, range = 1.0f , isReverse = true} },
			{ EasyKeyCode.DPadLeft, new ButtonData() { type = ButtonType.Axis, axisNumber = 4, range = 1.0f, isReverse = true } },
			{ EasyKeyCode.DPadUp, new ButtonData() { type = ButtonType.Axis, axisNumber = 5, range = 1.0f } },
			{ EasyKeyCode.RightStick, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton11 } },
			{ EasyKeyCode.RightStickRight, new ButtonData() { type = ButtonType.Axis, axisNumber = 2, range = 1.0f } },
			{ EasyKeyCode.RightStickDown, new ButtonData() { type = ButtonType.Axis, axisNumber = 3, range = 1.0f } },
			{ EasyKeyCode.RightStickLeft, new ButtonData() { type = ButtonType.Axis, axisNumber = 2, range = 1.0f, isReverse = true } },
			{ EasyKeyCode.RightStickUp, new ButtonData() { type = ButtonType.Axis, axisNumber = 3, range = 1.0f, isReverse = true } },
			{ EasyKeyCode.LeftStick, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton10 } },
			{ EasyKeyCode.LeftStickRight, new ButtonData() { type = ButtonType.Axis, axisNumber = 0, range = 1.0f } },
			{ EasyKeyCode.LeftStickDown, new ButtonData() { type = ButtonType.Axis, axisNumber = 1, range = 1.0f , isReverse = true} },
			{ EasyKeyCode.LeftStickLeft, new ButtonData() { type = ButtonType.Axis, axisNumber = 0, range = 1.0f, isReverse = true } },
			{ EasyKeyCode.LeftStickUp, new ButtonData() { type = ButtonType.Axis, axisNumber = 1, range = 1.0f } },
			{ EasyKeyCode.Start, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton9 } },
			{ EasyKeyCode.Back, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton8} },
			{ EasyKeyCode.CenterRight, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton9 } },
			{ EasyKeyCode.CenterLeft, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton8 } },
		}
		;
	}

}

/// <summary>
/// Windows table for the F710 in the mode that reports the name below. The bottom shoulders are
/// axes 9 and 8 and the d-pad uses axes 5 and 6, with DPadDown reversed and DPadUp plain, the same
/// vertical sign pattern as the Windows ModeD table.
/// </summary>
public class GamepadConverter_LOGIF710ModeX_Windows : IGamepadConverter
{
	public GamepadConverter_LOGIF710ModeX_Windows()
	{
		// Same platform string as the F510 and ModeD tables. Only the device name below separates
		// them.
		m_SupportingPlatforms = new[] { "Windows" };
		// Parentheses and spacing are part of the stored name.
		m_GamepadNames = new[] { "Controller (Wireless Gamepad F710)" };
		// Button numbers 0 to 9 are used: face buttons 0 to 3 (ActionDown 0, ActionRight 1,
		// ActionLeft 2, ActionUp 3), bumpers 4 and 5, Back 6, Start 7, and stick clicks 8 (left)
		// and 9 (right). The bottom shoulders never use a button number in this table.
		m_ButtonDatas = new Dictionary<EasyKeyCode, ButtonData>()
		{
			{ EasyKeyCode.ActionRight, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton1 } },
			{ EasyKeyCode.ActionDown, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton0 } },
			{ EasyKeyCode.ActionLeft, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton2 } },
			{ EasyKeyCode.ActionUp, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton3 } },
			{ EasyKeyCode.ShoulderTopRight, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton5 } },
			{ EasyKeyCode.ShoulderTopLeft, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton4 } },
			{ EasyKeyCode.ShoulderBottomRight, new ButtonData() { type = ButtonType.Axis, axisNumber = 9, range = 1.0f } },
			{ EasyKeyCode.ShoulderBottomLeft, new ButtonData() { type = ButtonType.Axis, axisNumber = 8, range = 1.0f} },
			{ EasyKeyCode.DPadRight, new ButtonData() { type = ButtonType.Axis, axisNumber = 5, range = 1.0f } },
			{ EasyKeyCode.DPadDown, new ButtonData() { type = ButtonType.Axis, axisNumber = 6, range = 1.0f , isReverse = true} },
			{ EasyKeyCode.DPadLeft, new ButtonData() { type = ButtonType.Axis, axisNumber = 5, range = 1.0f, isReverse = true } },
			{ EasyKeyCode.DPadUp, new ButtonData() { type = ButtonType.Axis, axisNumber = 6, range = 1.0f } },
			{ EasyKeyCode.RightStick, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton9 } },
			{ EasyKeyCode.RightStickRight, new ButtonData() { type = ButtonType.Axis, axisNumber = 3, range = 1.0f } },
			{ EasyKeyCode.RightStickDown, new ButtonData() { type = ButtonType.Axis, axisNumber = 4, range = 1.0f } },
			{ EasyKeyCode.RightStickLeft, new ButtonData() { type = ButtonType.Axis, axisNumber = 3, range = 1.0f, isReverse = true } },
			{ EasyKeyCode.RightStickUp, new ButtonData() { type = ButtonType.Axis, axisNumber = 4, range = 1.0f, isReverse = true } },
			{ EasyKeyCode.LeftStick, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton8 } },
			{ EasyKeyCode.LeftStickRight, new ButtonData() { type = ButtonType.Axis, axisNumber = 0, range = 1.0f } },
			{ EasyKeyCode.LeftStickDown, new ButtonData() { type = ButtonType.Axis, axisNumber = 1, range = 1.0f , isReverse = true} },
			{ EasyKeyCode.LeftStickLeft, new ButtonData() { type = ButtonType.Axis, axisNumber = 0, range = 1.0f, isReverse = true } },
			{ EasyKeyCode.LeftStickUp, new ButtonData() { type = ButtonType.Axis, axisNumber = 1, range = 1.0f } },
			{ EasyKeyCode.Start, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton7 } },
			{ EasyKeyCode.Back, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton6} },
			{ EasyKeyCode.CenterRight, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton7 } },
			{ EasyKeyCode.CenterLeft, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton6} },
		}
		;
	}

}

/// <summary>
/// macOS table for the RumblePad 2 name below. Compared with the macOS F710 table, the face
/// buttons, the bumpers, the bottom shoulders as buttons 7 and 6, and all axes are the same. Back,
/// Start and both stick clicks sit one number higher: Back 9, Start 10, left click 11, right click
/// 12.
/// </summary>
public class GamepadConverter_LOGIRumblePad2_Mac : IGamepadConverter
{
	public GamepadConverter_LOGIRumblePad2_Mac()
	{
		// Same "OS X" text as the macOS F710 table. The two are told apart only by their device
		// names.
		m_SupportingPlatforms = new[] { "OS X" };
		// Stored verbatim; its wording and capitalisation differ from the Windows RumblePad 2 name
		// further down.
		m_GamepadNames = new[] { "Logitech Logitech RumblePad 2 USB" };
		// JoystickButton12 for RightStick is the highest button number used in any table in this
		// file. CenterRight and CenterLeft again repeat Start (10) and Back (9).
		m_ButtonDatas = new Dictionary<EasyKeyCode, ButtonData>()
		{
			{ EasyKeyCode.ActionRight, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton2 } },
			{ EasyKeyCode.ActionDown, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton1 } },
			{ EasyKeyCode.ActionLeft, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton0 } },
			{ EasyKeyCode.ActionUp, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton3 } },
			{ EasyKeyCode.ShoulderTopRight, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton5 } },
			{ EasyKeyCode.ShoulderTopLeft, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton4 } },
			{ EasyKeyCode.ShoulderBottomRight, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton7 } },
			{ EasyKeyCode.ShoulderBottomLeft, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton6 } },
			{ EasyKeyCode.DPadRight, new ButtonData() { type = ButtonType.Axis, axisNumber = 4, range = 1.0f } },
			{ EasyKeyCode.DPadDown, new ButtonData() { type = ButtonType.Axis, axisNumber = 5, range = 1.0f } },
			{ EasyKeyCode.DPadLeft, new ButtonData() { type = ButtonType.Axis, axisNumber = 4, range = 1.0f, isReverse = true } },
			{ EasyKeyCode.DPadUp, new ButtonData() { type = ButtonType.Axis, axisNumber = 5, range = 1.0f, isReverse = true } },
			{ EasyKeyCode.RightStick, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton12} },
			{ EasyKeyCode.RightStickRight, new ButtonData() { type = ButtonType.Axis, axisNumber = 2, range = 1.0f } },
			{ EasyKeyCode.RightStickDown, new ButtonData() { type = ButtonType.Axis, axisNumber = 3, range = 1.0f } },
			{ EasyKeyCode.RightStickLeft, new ButtonData() { type = ButtonType.Axis, axisNumber = 2, range = 1.0f, isReverse = true } },
			{ EasyKeyCode.RightStickUp, new ButtonData() { type = ButtonType.Axis, axisNumber = 3, range = 1.0f, isReverse = true } },
			{ EasyKeyCode.LeftStick, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton11} },
			{ EasyKeyCode.LeftStickRight, new ButtonData() { type = ButtonType.Axis, axisNumber = 0, range = 1.0f } },
			{ EasyKeyCode.LeftStickDown, new ButtonData() { type = ButtonType.Axis, axisNumber = 1, range = 1.0f , isReverse = true} },
			{ EasyKeyCode.LeftStickLeft, new ButtonData() { type = ButtonType.Axis, axisNumber = 0, range = 1.0f, isReverse = true } },
			{ EasyKeyCode.LeftStickUp, new ButtonData() { type = ButtonType.Axis, axisNumber = 1, range = 1.0f} },
			{ EasyKeyCode.Start, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton10 } },
			{ EasyKeyCode.Back, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton9} },
			{ EasyKeyCode.CenterRight, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton10 } },
			{ EasyKeyCode.CenterLeft, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton9} },
		}
		;
	}

}

/// <summary>
/// RumblePad 2 on Windows. It is identical to the macOS table except that every button from Back
/// upward is one lower: Back 8, Start 9, clicks 10 and 11.
/// </summary>
public class GamepadConverter_LOGIRumblePad2_Windows : IGamepadConverter
{
	/// <summary>
	/// Besides the button numbers, this table also differs from the macOS RumblePad 2 table in its
	/// platform string and its device name string. The name below spells "Rumblepad" with a
	/// lower-case p and does not repeat the maker word.
	/// </summary>
	public GamepadConverter_LOGIRumblePad2_Windows()
	{
		// Windows-only, like the other Windows tables here.
		m_SupportingPlatforms = new[] { "Windows" };
		// Kept exactly as written, including capitalisation.
		m_GamepadNames = new[] { "Logitech Rumblepad 2 USB" };
		// Axis layout matches the macOS RumblePad 2: left stick 0 and 1, right stick 2 and 3,
		// d-pad 4 and 5, with DPadDown plain and DPadUp reversed. Bottom shoulders stay buttons 7
		// and 6.
		m_ButtonDatas = new Dictionary<EasyKeyCode, ButtonData>()
		{
			{ EasyKeyCode.ActionRight, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton2 } },
			{ EasyKeyCode.ActionDown, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton1 } },
			{ EasyKeyCode.ActionLeft, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton0 } },
			{ EasyKeyCode.ActionUp, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton3 } },
			{ EasyKeyCode.ShoulderTopRight, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton5 } },
			{ EasyKeyCode.ShoulderTopLeft, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton4 } },
			{ EasyKeyCode.ShoulderBottomRight, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton7 } },
			{ EasyKeyCode.ShoulderBottomLeft, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton6 } },
			{ EasyKeyCode.DPadRight, new ButtonData() { type = ButtonType.Axis, axisNumber = 4, range = 1.0f } },
			{ EasyKeyCode.DPadDown, new ButtonData() { type = ButtonType.Axis, axisNumber = 5, range = 1.0f } },
			{ EasyKeyCode.DPadLeft, new ButtonData() { type = ButtonType.Axis, axisNumber = 4, range = 1.0f, isReverse = true } },
			{ EasyKeyCode.DPadUp, new ButtonData() { type = ButtonType.Axis, axisNumber = 5, range = 1.0f, isReverse = true } },
			{ EasyKeyCode.RightStick, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton11} },
			{ EasyKeyCode.RightStickRight, new ButtonData() { type = ButtonType.Axis, axisNumber = 2, range = 1.0f } },
			{ EasyKeyCode.RightStickDown, new ButtonData() { type = ButtonType.Axis, axisNumber = 3, range = 1.0f } },
			{ EasyKeyCode.RightStickLeft, new ButtonData() { type = ButtonType.Axis, axisNumber = 2, range = 1.0f, isReverse = true } },
			{ EasyKeyCode.RightStickUp, new ButtonData() { type = ButtonType.Axis, axisNumber = 3, range = 1.0f, isReverse = true } },
			{ EasyKeyCode.LeftStick, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton10} },
			{ EasyKeyCode.LeftStickRight, new ButtonData() { type = ButtonType.Axis, axisNumber = 0, range = 1.0f } },
			{ EasyKeyCode.LeftStickDown, new ButtonData() { type = ButtonType.Axis, axisNumber = 1, range = 1.0f , isReverse = true} },
			{ EasyKeyCode.LeftStickLeft, new ButtonData() { type = ButtonType.Axis, axisNumber = 0, range = 1.0f, isReverse = true } },
			{ EasyKeyCode.LeftStickUp, new ButtonData() { type = ButtonType.Axis, axisNumber = 1, range = 1.0f} },
			{ EasyKeyCode.Start, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton9 } },
			{ EasyKeyCode.Back, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton8} },
			{ EasyKeyCode.CenterRight, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton9 } },
			{ EasyKeyCode.CenterLeft, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton8} },
		}
		;
	}

}

/// <summary>
/// Linux table for the Moga Pro name below. Its bottom shoulders are axes 4 (right) and 5 (left).
/// The Linux F710 instead puts the right shoulder on axis 5 and the left on axis 2, so the shoulder
/// axes cannot be copied between the two Linux tables.
/// </summary>
public class GamepadConverter_MogaPro_Linux : IGamepadConverter
{
	public GamepadConverter_MogaPro_Linux()
	{
		// Shares the "Linux" platform string with the F710 Linux table; the device name separates
		// them.
		m_SupportingPlatforms = new[] { "Linux" };
		// Stored exactly as written.
		m_GamepadNames = new[] { "Moga Pro HID" };
		// Right stick on axes 2 and 3 and d-pad on axes 6 and 7, so axes 4 and 5 belong to the
		// shoulders here. Face buttons and bumpers match the Windows F510 numbering (0 to 5).
		// Stick clicks are buttons 7 (left) and 8 (right), and Start and CenterRight share
		// JoystickButton6.
		m_ButtonDatas = new Dictionary<EasyKeyCode, ButtonData>()
		{
			{ EasyKeyCode.ActionRight, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton1 } },
			{ EasyKeyCode.ActionDown, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton0 } },
			{ EasyKeyCode.ActionLeft, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton2 } },
			{ EasyKeyCode.ActionUp, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton3 } },
			{ EasyKeyCode.ShoulderTopRight, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton5 } },
			{ EasyKeyCode.ShoulderTopLeft, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton4 } },
			{ EasyKeyCode.ShoulderBottomRight, new ButtonData() { type = ButtonType.Axis, axisNumber = 4, range = 1.0f } },
			{ EasyKeyCode.ShoulderBottomLeft, new ButtonData() { type = ButtonType.Axis, axisNumber = 5, range = 1.0f} },
			{ EasyKeyCode.DPadRight, new ButtonData() { type = ButtonType.Axis, axisNumber = 6, range = 1.0f } },
			{ EasyKeyCode.DPadDown, new ButtonData() { type = ButtonType.Axis, axisNumber = 7, range = 1.0f} },
			{ EasyKeyCode.DPadLeft, new ButtonData() { type = ButtonType.Axis, axisNumber = 6, range = 1.0f, isReverse = true } },
			{ EasyKeyCode.DPadUp, new ButtonData() { type = ButtonType.Axis, axisNumber = 7, range = 1.0f, isReverse = true } },
			{ EasyKeyCode.RightStick, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton8 } },
			{ EasyKeyCode.RightStickRight, new ButtonData() { type = ButtonType.Axis, axisNumber = 2, range = 1.0f } },
			{ EasyKeyCode.RightStickDown, new ButtonData() { type = ButtonType.Axis, axisNumber = 3, range = 1.0f } },
			{ EasyKeyCode.RightStickLeft, new ButtonData() { type = ButtonType.Axis, axisNumber = 2, range = 1.0f, isReverse = true } },
			{ EasyKeyCode.RightStickUp, new ButtonData() { type = ButtonType.Axis, axisNumber = 3, range = 1.0f, isReverse = true } },
			{ EasyKeyCode.LeftStick, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton7 } },
			{ EasyKeyCode.LeftStickRight, new ButtonData() { type = ButtonType.Axis, axisNumber = 0, range = 1.0f } },
			{ EasyKeyCode.LeftStickDown, new ButtonData() { type = ButtonType.Axis, axisNumber = 1, range = 1.0f , isReverse = true} },
			{ EasyKeyCode.LeftStickLeft, new ButtonData() { type = ButtonType.Axis, axisNumber = 0, range = 1.0f, isReverse = true } },
			{ EasyKeyCode.LeftStickUp, new ButtonData() { type = ButtonType.Axis, axisNumber = 1, range = 1.0f } },
			{ EasyKeyCode.Start, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton6 } },			{ EasyKeyCode.CenterRight, new ButtonData() { type = ButtonType.Key, key = KeyCode.JoystickButton6 } },
		}
		;
	}

}
}
