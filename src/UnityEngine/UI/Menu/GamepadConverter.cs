/*
 * Maps each logical EasyKeyCode input to a physical Unity joystick input, once per pairing of
 * controller model and operating system. Every class does all its work in its constructor, where
 * it fills three inherited members: the platform strings it supports, the device names it
 * recognises, and a dictionary from EasyKeyCode to ButtonData. A Key entry names a KeyCode. An
 * Axis entry names an axis number, a range and an isReverse flag. Where two opposite directions
 * share one axis, one entry sets isReverse and the other leaves it unset, and that flag alone
 * tells them apart. None of the classes holds other state or calls any method.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.UI.Menu
{
	/// <summary>
	/// Layout for the Moga Pro on OS X. Its action buttons, shoulder buttons and stick clicks are
	/// buttons, while the bottom shoulders, the D-pad and both sticks are read as axes.
	/// </summary>
	public class GamepadConverter_MogaPro_Mac: IGamepadConverter
	{
		/// <summary>
		/// Each construction allocates new arrays and a new dictionary, so two instances never
		/// share a table, and changing one instance's data leaves the others untouched.
		/// </summary>
		public GamepadConverter_MogaPro_Mac()
		{
			// Holds a single platform string, so this class lists OS X alone. The Windows layout
			// for the same pad is a separate class.
			m_SupportingPlatforms = new string[] { "OS X" };
			// A one-element name array. The trailing comma is legal C# array-initializer syntax
			// and adds no empty element.
			m_GamepadNames = new string[] { "Unknown Moga Pro HID", };
			// The collection initializer calls Add for each pair, so listing the same EasyKeyCode
			// twice throws an ArgumentException as soon as the constructor runs. Values may
			// repeat: Start and CenterRight both resolve to JoystickButton7, and Select and
			// CenterLeft both resolve to JoystickButton6. The bottom shoulders share axis 9, with
			// ShoulderBottomRight as the reversed side. D-pad and right-stick down are the
			// unreversed side of their vertical axes (5 and 3), whereas LeftStickUp is the
			// unreversed side of axis 1. This table has 26 entries and no System key.
			m_ButtonDatas = new Dictionary<EasyKeyCode, ButtonData>
			{
				{ EasyKeyCode.ActionRight,       new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton1 } },
				{ EasyKeyCode.ActionDown,        new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton0 } },
				{ EasyKeyCode.ActionLeft,        new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton2 } },
				{ EasyKeyCode.ActionUp,          new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton3 } },
				{ EasyKeyCode.ShoulderTopRight,  new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton5 } },
				{ EasyKeyCode.ShoulderTopLeft,   new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton4 } },
				{ EasyKeyCode.ShoulderBottomRight, new ButtonData { type = ButtonType.Axis, axisNumber = 9, range = 1.0f, isReverse = true } },
				{ EasyKeyCode.ShoulderBottomLeft,  new ButtonData { type = ButtonType.Axis, axisNumber = 9, range = 1.0f } },
				{ EasyKeyCode.DPadRight,         new ButtonData { type = ButtonType.Axis, axisNumber = 4 , range = 1.0f } },
				{ EasyKeyCode.DPadDown,          new ButtonData { type = ButtonType.Axis, axisNumber = 5 , range = 1.0f } },
				{ EasyKeyCode.DPadLeft,          new ButtonData { type = ButtonType.Axis, axisNumber = 4 , range = 1.0f, isReverse = true } },
				{ EasyKeyCode.DPadUp,            new ButtonData { type = ButtonType.Axis, axisNumber = 5 , range = 1.0f, isReverse = true } },
				{ EasyKeyCode.RightStick,        new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton9 } },
				{ EasyKeyCode.RightStickRight,   new ButtonData { type = ButtonType.Axis, axisNumber = 2 , range = 1.0f } },
				{ EasyKeyCode.RightStickDown,    new ButtonData { type = ButtonType.Axis, axisNumber = 3 , range = 1.0f } },
				{ EasyKeyCode.RightStickLeft,    new ButtonData { type = ButtonType.Axis, axisNumber = 2 , range = 1.0f, isReverse = true } },
				{ EasyKeyCode.RightStickUp,      new ButtonData { type = ButtonType.Axis, axisNumber = 3 , range = 1.0f, isReverse = true } },
				{ EasyKeyCode.LeftStick,         new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton8 } },
				{ EasyKeyCode.LeftStickRight,    new ButtonData { type = ButtonType.Axis, axisNumber = 0 , range = 1.0f } },
				{ EasyKeyCode.LeftStickDown,     new ButtonData { type = ButtonType.Axis, axisNumber = 1 , range = 1.0f, isReverse = true } },
				{ EasyKeyCode.LeftStickLeft,     new ButtonData { type = ButtonType.Axis, axisNumber = 0 , range = 1.0f, isReverse = true } },
				{ EasyKeyCode.LeftStickUp,       new ButtonData { type = ButtonType.Axis, axisNumber = 1 , range = 1.0f } },
				{ EasyKeyCode.Start,             new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton7 } },
				{ EasyKeyCode.Select,            new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton6 } },
				{ EasyKeyCode.CenterRight,       new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton7 } },
				{ EasyKeyCode.CenterLeft,        new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton6 } },
			};
		}
	}
	
	/// <summary>
	/// Moga Pro layout for Windows. Its 26-entry table matches the OS X class entry for entry, and
	/// only the platform string and the device name differ, so a change to one table leaves the
	/// other as it was.
	/// </summary>
	public class GamepadConverter_MogaPro_Windows: IGamepadConverter
	{
		/// <summary>
		/// As with the other converters, the constructor is the class's whole body, and it rebuilds
		/// all three members on each new instance.
		/// </summary>
		public GamepadConverter_MogaPro_Windows()
		{
			// A single Windows platform string. Several other classes below also list only Windows
			// and are told apart by their device names.
			m_SupportingPlatforms = new string[] { "Windows" };
			// This device name is the only thing separating this class's data from the OS X Moga
			// Pro class apart from the platform string.
			m_GamepadNames = new string[] { "Android Controller Gen-2(ACC)", };
			// Duplicate keys here also throw at construction. ShoulderBottomRight and
			// ShoulderBottomLeft both read axis 9 and differ only by isReverse. For example,
			// DPadLeft and DPadRight both read axis 4, with DPadLeft set as the reversed side.
			m_ButtonDatas = new Dictionary<EasyKeyCode, ButtonData>
			{
				{ EasyKeyCode.ActionRight,       new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton1 } },
				{ EasyKeyCode.ActionDown,        new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton0 } },
				{ EasyKeyCode.ActionLeft,        new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton2 } },
				{ EasyKeyCode.ActionUp,          new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton3 } },
				{ EasyKeyCode.ShoulderTopRight,  new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton5 } },
				{ EasyKeyCode.ShoulderTopLeft,   new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton4 } },
				{ EasyKeyCode.ShoulderBottomRight, new ButtonData { type = ButtonType.Axis, axisNumber = 9, range = 1.0f, isReverse = true } },
				{ EasyKeyCode.ShoulderBottomLeft,  new ButtonData { type = ButtonType.Axis, axisNumber = 9, range = 1.0f } },
				{ EasyKeyCode.DPadRight,         new ButtonData { type = ButtonType.Axis, axisNumber = 4 , range = 1.0f } },
				{ EasyKeyCode.DPadDown,          new ButtonData { type = ButtonType.Axis, axisNumber = 5 , range = 1.0f } },
				{ EasyKeyCode.DPadLeft,          new ButtonData { type = ButtonType.Axis, axisNumber = 4 , range = 1.0f, isReverse = true } },
				{ EasyKeyCode.DPadUp,            new ButtonData { type = ButtonType.Axis, axisNumber = 5 , range = 1.0f, isReverse = true } },
				{ EasyKeyCode.RightStick,        new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton9 } },
				{ EasyKeyCode.RightStickRight,   new ButtonData { type = ButtonType.Axis, axisNumber = 2 , range = 1.0f } },
				{ EasyKeyCode.RightStickDown,    new ButtonData { type = ButtonType.Axis, axisNumber = 3 , range = 1.0f } },
				{ EasyKeyCode.RightStickLeft,    new ButtonData { type = ButtonType.Axis, axisNumber = 2 , range = 1.0f, isReverse = true } },
				{ EasyKeyCode.RightStickUp,      new ButtonData { type = ButtonType.Axis, axisNumber = 3 , range = 1.0f, isReverse = true } },
				{ EasyKeyCode.LeftStick,         new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton8 } },
				{ EasyKeyCode.LeftStickRight,    new ButtonData { type = ButtonType.Axis, axisNumber = 0 , range = 1.0f } },
				{ EasyKeyCode.LeftStickDown,     new ButtonData { type = ButtonType.Axis, axisNumber = 1 , range = 1.0f, isReverse = true } },
				{ EasyKeyCode.LeftStickLeft,     new ButtonData { type = ButtonType.Axis, axisNumber = 0 , range = 1.0f, isReverse = true } },
				{ EasyKeyCode.LeftStickUp,       new ButtonData { type = ButtonType.Axis, axisNumber = 1 , range = 1.0f } },
				{ EasyKeyCode.Start,             new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton7 } },
				{ EasyKeyCode.Select,            new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton6 } },
				{ EasyKeyCode.CenterRight,       new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton7 } },
				{ EasyKeyCode.CenterLeft,        new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton6 } },
			};
		}
	}

	/// <summary>
	/// PS3 controller layout for Linux. Unlike the Moga Pro, it treats the D-pad and all four
	/// shoulder inputs as plain buttons, keeping axes for the two sticks.
	/// </summary>
	public class GamepadConverter_PS3_Linux : IGamepadConverter
	{
		/// <summary>
		/// Constructor-only setup, as in the other converters, with fresh arrays and a fresh
		/// dictionary on each instance.
		/// </summary>
		public GamepadConverter_PS3_Linux()
		{
			// Lists Linux alone. The OS X class below carries the same button table under a
			// different platform string.
			m_SupportingPlatforms = new string[] { "Linux", };
			// Two device names share this one table. A device reporting either name gets the same
			// mapping, and each name string is kept exactly as written.
			m_GamepadNames = new string[] { "Sony PLAYSTATION(R)3 Controller", "Shenghic 2009/0708ZXW-V1Inc. PLAYSTATION(R)3Conteroller", };
			// This table has 27 entries: the 26 keys of the Moga tables plus System on
			// JoystickButton16. The D-pad runs clockwise from up over buttons 4 to 7 (up 4, right
			// 5, down 6, left 7). The stick clicks sit on buttons 1 and 2. CenterRight and
			// CenterLeft repeat Start (3) and Select (0). Only the stick directions use axes: 0
			// and 1 for the left stick, 2 and 3 for the right. Every axis entry sets range to
			// 1.0f.
			m_ButtonDatas = new Dictionary<EasyKeyCode, ButtonData>
			{
				{ EasyKeyCode.ActionRight, 				new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton13 } },
				{ EasyKeyCode.ActionDown, 				new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton14 } },
				{ EasyKeyCode.ActionLeft, 				new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton15 } },
				{ EasyKeyCode.ActionUp, 				new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton12 } },
				{ EasyKeyCode.ShoulderTopRight, 		new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton11 } },
				{ EasyKeyCode.ShoulderTopLeft, 			new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton10 } },
				{ EasyKeyCode.ShoulderBottomRight, 		new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton9 } },
				{ EasyKeyCode.ShoulderBottomLeft, 		new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton8 } },
				{ EasyKeyCode.DPadRight, 				new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton5 } },
				{ EasyKeyCode.DPadDown, 				new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton6 } },
				{ EasyKeyCode.DPadLeft, 				new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton7 } },
				{ EasyKeyCode.DPadUp, 					new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton4 } },
				{ EasyKeyCode.RightStick, 				new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton2 } },
				{ EasyKeyCode.RightStickRight, 			new ButtonData { type = ButtonType.Axis, axisNumber = 2 , range = 1.0f} },
				{ EasyKeyCode.RightStickDown,  			new ButtonData { type = ButtonType.Axis, axisNumber = 3 , range = 1.0f} },
				{ EasyKeyCode.RightStickLeft,  			new ButtonData { type = ButtonType.Axis, axisNumber = 2 , range = 1.0f, isReverse = true} },
				{ EasyKeyCode.RightStickUp,    			new ButtonData { type = ButtonType.Axis, axisNumber = 3 , range = 1.0f, isReverse = true} },
				{ EasyKeyCode.LeftStick, 				new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton1 } },
				{ EasyKeyCode.LeftStickRight, 			new ButtonData { type = ButtonType.Axis, axisNumber = 0 , range = 1.0f} },
				{ EasyKeyCode.LeftStickDown, 			new ButtonData { type = ButtonType.Axis, axisNumber = 1 , range = 1.0f, isReverse = true} },
				{ EasyKeyCode.LeftStickLeft, 			new ButtonData { type = ButtonType.Axis, axisNumber = 0 , range = 1.0f, isReverse = true} },
				{ EasyKeyCode.LeftStickUp, 				new ButtonData { type = ButtonType.Axis, axisNumber = 1 , range = 1.0f} },
				{ EasyKeyCode.Start, 					new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton3 } },
				{ EasyKeyCode.Select,  					new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton0 } },
				{ EasyKeyCode.System, 					new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton16 } },
				{ EasyKeyCode.CenterRight, 				new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton3 } },
				{ EasyKeyCode.CenterLeft, 				new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton0 } },
			};
		}
	}
	
	/// <summary>
	/// PS3 controller layout for OS X. Its 27-entry table matches the Linux class entry for entry,
	/// so the two differ only in platform string and device names.
	/// </summary>
	public class GamepadConverter_PS3_Mac : IGamepadConverter
	{
		/// <summary>
		/// Same constructor-only pattern. Nothing beyond the three inherited members is set.
		/// </summary>
		public GamepadConverter_PS3_Mac()
		{
			// Lists OS X alone, just as the Moga Pro Mac class does.
			m_SupportingPlatforms = new string[] { "OS X", };
			// Four device names map to the one table below. The first two repeat the Linux class's
			// names. The trailing comma adds no element, so the array has exactly four strings.
			m_GamepadNames = new string[] { "Sony PLAYSTATION(R)3 Controller", "Shenghic 2009/0708ZXW-V1Inc. PLAYSTATION(R)3Conteroller", "Gasia Co.,Ltd PS(R) Gamepad", "SZMY-POWER CO.,LTD. GAMEPAD 3 TURBO", };
			// Key-for-key the same as the Linux table. Start and CenterRight share
			// JoystickButton3, and Select and CenterLeft share JoystickButton0. To add a further
			// pad with this layout, add a name to the array above rather than a new dictionary
			// entry.
			m_ButtonDatas = new Dictionary<EasyKeyCode, ButtonData>
			{
				{ EasyKeyCode.ActionRight, 				new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton13 } },
				{ EasyKeyCode.ActionDown, 				new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton14 } },
				{ EasyKeyCode.ActionLeft, 				new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton15 } },
				{ EasyKeyCode.ActionUp, 				new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton12 } },
				{ EasyKeyCode.ShoulderTopRight, 		new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton11 } },
				{ EasyKeyCode.ShoulderTopLeft, 			new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton10 } },
				{ EasyKeyCode.ShoulderBottomRight, 		new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton9 } },
				{ EasyKeyCode.ShoulderBottomLeft, 		new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton8 } },
				{ EasyKeyCode.DPadRight, 				new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton5 } },
				{ EasyKeyCode.DPadDown, 				new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton6 } },
				{ EasyKeyCode.DPadLeft, 				new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton7 } },
				{ EasyKeyCode.DPadUp, 					new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton4 } },
				{ EasyKeyCode.RightStick, 				new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton2 } },
				{ EasyKeyCode.RightStickRight, 			new ButtonData { type = ButtonType.Axis, axisNumber = 2 , range = 1.0f} },
				{ EasyKeyCode.RightStickDown,  			new ButtonData { type = ButtonType.Axis, axisNumber = 3 , range = 1.0f} },
				{ EasyKeyCode.RightStickLeft,  			new ButtonData { type = ButtonType.Axis, axisNumber = 2 , range = 1.0f, isReverse = true} },
				{ EasyKeyCode.RightStickUp,    			new ButtonData { type = ButtonType.Axis, axisNumber = 3 , range = 1.0f, isReverse = true} },
				{ EasyKeyCode.LeftStick, 				new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton1 } },
				{ EasyKeyCode.LeftStickRight, 			new ButtonData { type = ButtonType.Axis, axisNumber = 0 , range = 1.0f} },
				{ EasyKeyCode.LeftStickDown, 			new ButtonData { type = ButtonType.Axis, axisNumber = 1 , range = 1.0f, isReverse = true} },
				{ EasyKeyCode.LeftStickLeft, 			new ButtonData { type = ButtonType.Axis, axisNumber = 0 , range = 1.0f, isReverse = true} },
				{ EasyKeyCode.LeftStickUp, 				new ButtonData { type = ButtonType.Axis, axisNumber = 1 , range = 1.0f} },
				{ EasyKeyCode.Start, 					new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton3 } },
				{ EasyKeyCode.Select,  					new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton0 } },
				{ EasyKeyCode.System, 					new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton16 } },
				{ EasyKeyCode.CenterRight, 				new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton3 } },
				{ EasyKeyCode.CenterLeft, 				new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton0 } },
			};
		}
	}

	/// <summary>
	/// PS3 layout for the named Windows device. Its table differs from the other PS3 classes:
	/// action buttons use 0 to 3, shoulders use 4 to 7, the D-pad is read from axes, and the
	/// System, Start and Select buttons and the stick clicks sit on different button numbers.
	/// </summary>
	public class GamepadConverter_PS3_Windows : IGamepadConverter
	{
		/// <summary>
		/// Constructor-only setup like the others. Each instance builds its own copy of this
		/// distinct table.
		/// </summary>
		public GamepadConverter_PS3_Windows()
		{
			// Lists Windows alone. The classes GamepadConverter_PS3_Windows_MotioninJoy and
			// GamepadConverter_PS3_Windows_Shenghic list Windows too, under different device
			// names.
			m_SupportingPlatforms = new string[] { "Windows", };
			// The single device name tied to this Windows layout. It differs from the name used by
			// GamepadConverter_PS3_Windows_MotioninJoy.
			m_GamepadNames = new string[] { "MotioninJoy Virtual Game Controller", };
			// The D-pad reads axes 8 and 9. DPadUp is the unreversed side of axis 9 and DPadDown
			// the reversed side, the opposite sense from the Moga D-pad on axis 5. The right
			// stick's vertical reads axis 5 rather than 3, while its horizontal stays on axis 2.
			// The stick clicks are buttons 10 (left) and 11 (right), System is button 12, and
			// CenterRight and CenterLeft repeat Start (9) and Select (8).
			m_ButtonDatas = new Dictionary<EasyKeyCode, ButtonData>
			{
				{ EasyKeyCode.ActionRight, 				new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton1 } },
				{ EasyKeyCode.ActionDown, 				new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton2 } },
				{ EasyKeyCode.ActionLeft, 				new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton3 } },
				{ EasyKeyCode.ActionUp, 				new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton0 } },
				{ EasyKeyCode.ShoulderTopRight, 		new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton5 } },
				{ EasyKeyCode.ShoulderTopLeft, 			new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton4 } },
				{ EasyKeyCode.ShoulderBottomRight, 		new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton7 } },
				{ EasyKeyCode.ShoulderBottomLeft, 		new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton6 } },
				{ EasyKeyCode.DPadRight, 				new ButtonData { type = ButtonType.Axis, axisNumber = 8 , range = 1.0f} },
				{ EasyKeyCode.DPadDown, 				new ButtonData { type = ButtonType.Axis, axisNumber = 9 , range = 1.0f, isReverse = true} },
				{ EasyKeyCode.DPadLeft, 				new ButtonData { type = ButtonType.Axis, axisNumber = 8 , range = 1.0f, isReverse = true} },
				{ EasyKeyCode.DPadUp, 					new ButtonData { type = ButtonType.Axis, axisNumber = 9 , range = 1.0f} },
				{ EasyKeyCode.RightStick, 				new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton11 } },
				{ EasyKeyCode.RightStickRight, 			new ButtonData { type = ButtonType.Axis, axisNumber = 2 , range = 1.0f} },
				{ EasyKeyCode.RightStickDown,  			new ButtonData { type = ButtonType.Axis, axisNumber = 5 , range = 1.0f} },
				{ EasyKeyCode.RightStickLeft,  			new ButtonData { type = ButtonType.Axis, axisNumber = 2 , range = 1.0f, isReverse = true} },
				{ EasyKeyCode.RightStickUp,    			new ButtonData { type = ButtonType.Axis, axisNumber = 5 , range = 1.0f, isReverse = true} },
				{ EasyKeyCode.LeftStick, 				new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton10 } },
				{ EasyKeyCode.LeftStickRight, 			new ButtonData { type = ButtonType.Axis, axisNumber = 0 , range = 1.0f} },
				{ EasyKeyCode.LeftStickDown, 			new ButtonData { type = ButtonType.Axis, axisNumber = 1 , range = 1.0f, isReverse = true} },
				{ EasyKeyCode.LeftStickLeft, 			new ButtonData { type = ButtonType.Axis, axisNumber = 0 , range = 1.0f, isReverse = true} },
				{ EasyKeyCode.LeftStickUp, 				new ButtonData { type = ButtonType.Axis, axisNumber = 1 , range = 1.0f} },
				{ EasyKeyCode.Start, 					new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton9 } },
				{ EasyKeyCode.Select,  					new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton8 } },
				{ EasyKeyCode.System, 					new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton12 } },
				{ EasyKeyCode.CenterRight, 				new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton9 } },
				{ EasyKeyCode.CenterLeft, 				new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton8 } },
			};
		}
	}

	/// <summary>
	/// PS3 layout for Windows under the "MotioninJoy Virtual DS3" name. Its 27-entry table is the
	/// one used by the Linux, OS X and Shenghic PS3 classes, not the layout of
	/// GamepadConverter_PS3_Windows.
	/// </summary>
	public class GamepadConverter_PS3_Windows_MotioninJoy: IGamepadConverter
	{
		/// <summary>
		/// Constructor-only setup. The dictionary is rebuilt per instance even though its contents
		/// repeat other classes.
		/// </summary>
		public GamepadConverter_PS3_Windows_MotioninJoy()
		{
			// Lists Windows alone. The device name below is what separates it from the other
			// Windows PS3 classes.
			m_SupportingPlatforms = new string[] { "Windows" };
			// A single device name. This name string is the sole field distinguishing this class's
			// data from GamepadConverter_PS3_Windows_Shenghic's.
			m_GamepadNames = new string[] { "MotioninJoy Virtual DS3", };
			// Has the same entries as the Linux PS3 table. The D-pad is on buttons 4 to 7, the
			// shoulders on 8 to 11 and the face buttons on 12 to 15, with System on 16. The stick
			// axes are 0 to 3, with LeftStickUp and RightStickDown as the unreversed sides of axes
			// 1 and 3.
			m_ButtonDatas = new Dictionary<EasyKeyCode, ButtonData>
			{
				{ EasyKeyCode.ActionRight,       new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton13 } },
				{ EasyKeyCode.ActionDown,        new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton14 } },
				{ EasyKeyCode.ActionLeft,        new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton15 } },
				{ EasyKeyCode.ActionUp,          new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton12 } },
				{ EasyKeyCode.ShoulderTopRight,  new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton11 } },
				{ EasyKeyCode.ShoulderTopLeft,   new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton10 } },
				{ EasyKeyCode.ShoulderBottomRight, new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton9 } },
				{ EasyKeyCode.ShoulderBottomLeft,  new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton8 } },
				{ EasyKeyCode.DPadRight, 		 new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton5 } },
				{ EasyKeyCode.DPadDown, 		 new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton6 } },
				{ EasyKeyCode.DPadLeft, 		 new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton7 } },
				{ EasyKeyCode.DPadUp, 			 new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton4 } },
				{ EasyKeyCode.RightStick,        new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton2 } },
				{ EasyKeyCode.RightStickRight,   new ButtonData { type = ButtonType.Axis, axisNumber = 2 , range = 1.0f} },
				{ EasyKeyCode.RightStickDown,    new ButtonData { type = ButtonType.Axis, axisNumber = 3 , range = 1.0f} },
				{ EasyKeyCode.RightStickLeft,    new ButtonData { type = ButtonType.Axis, axisNumber = 2 , range = 1.0f, isReverse = true} },
				{ EasyKeyCode.RightStickUp,      new ButtonData { type = ButtonType.Axis, axisNumber = 3 , range = 1.0f, isReverse = true} },
				{ EasyKeyCode.LeftStick,         new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton1 } },
				{ EasyKeyCode.LeftStickRight,    new ButtonData { type = ButtonType.Axis, axisNumber = 0 , range = 1.0f} },
				{ EasyKeyCode.LeftStickDown,     new ButtonData { type = ButtonType.Axis, axisNumber = 1 , range = 1.0f, isReverse = true} },
				{ EasyKeyCode.LeftStickLeft,     new ButtonData { type = ButtonType.Axis, axisNumber = 0 , range = 1.0f, isReverse = true} },
				{ EasyKeyCode.LeftStickUp,       new ButtonData { type = ButtonType.Axis, axisNumber = 1 , range = 1.0f} },
				{ EasyKeyCode.Start,             new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton3 } },
				{ EasyKeyCode.Select,            new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton0 } },
				{ EasyKeyCode.System,            new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton16 } },
				{ EasyKeyCode.CenterRight,       new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton3 } },
				{ EasyKeyCode.CenterLeft,        new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton0 } },
			};
		}
	}
	
	/// <summary>
	/// PS3 layout for Windows under a third device name. It again uses the shared 27-entry PS3
	/// table rather than the GamepadConverter_PS3_Windows layout.
	/// </summary>
	public class GamepadConverter_PS3_Windows_Shenghic: IGamepadConverter
	{
		/// <summary>
		/// Same constructor-only pattern, setting just the three inherited members.
		/// </summary>
		public GamepadConverter_PS3_Windows_Shenghic()
		{
			// Lists Windows alone, alongside two other Windows PS3 classes that differ from it in
			// device name.
			m_SupportingPlatforms = new string[] { "Windows" };
			// This name string differs from the second Linux name and from the third OS X name, so
			// those entries do not cover this device.
			m_GamepadNames = new string[] { "PLAYSTATION(R)3Conteroller", };
			// Matches the Linux, OS X and MotioninJoy DS3 tables key for key. An edit meant for
			// all of these pads must be repeated in each of those four dictionaries, and each
			// dictionary must still list every EasyKeyCode once.
			m_ButtonDatas = new Dictionary<EasyKeyCode, ButtonData>
			{
				{ EasyKeyCode.ActionRight, 				new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton13 } },
				{ EasyKeyCode.ActionDown, 				new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton14 } },
				{ EasyKeyCode.ActionLeft, 				new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton15 } },
				{ EasyKeyCode.ActionUp, 				new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton12 } },
				{ EasyKeyCode.ShoulderTopRight, 		new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton11 } },
				{ EasyKeyCode.ShoulderTopLeft, 			new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton10 } },
				{ EasyKeyCode.ShoulderBottomRight, 		new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton9 } },
				{ EasyKeyCode.ShoulderBottomLeft, 		new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton8 } },
				{ EasyKeyCode.DPadRight, 				new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton5 } },
				{ EasyKeyCode.DPadDown, 				new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton6 } },
				{ EasyKeyCode.DPadLeft, 				new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton7 } },
				{ EasyKeyCode.DPadUp, 					new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton4 } },
				{ EasyKeyCode.RightStick, 				new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton2 } },
				{ EasyKeyCode.RightStickRight, 			new ButtonData { type = ButtonType.Axis, axisNumber = 2 , range = 1.0f} },
				{ EasyKeyCode.RightStickDown,  			new ButtonData { type = ButtonType.Axis, axisNumber = 3 , range = 1.0f} },
				{ EasyKeyCode.RightStickLeft,  			new ButtonData { type = ButtonType.Axis, axisNumber = 2 , range = 1.0f, isReverse = true} },
				{ EasyKeyCode.RightStickUp,    			new ButtonData { type = ButtonType.Axis, axisNumber = 3 , range = 1.0f, isReverse = true} },
				{ EasyKeyCode.LeftStick, 				new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton1 } },
				{ EasyKeyCode.LeftStickRight, 			new ButtonData { type = ButtonType.Axis, axisNumber = 0 , range = 1.0f} },
				{ EasyKeyCode.LeftStickDown, 			new ButtonData { type = ButtonType.Axis, axisNumber = 1 , range = 1.0f, isReverse = true} },
				{ EasyKeyCode.LeftStickLeft, 			new ButtonData { type = ButtonType.Axis, axisNumber = 0 , range = 1.0f, isReverse = true} },
				{ EasyKeyCode.LeftStickUp, 				new ButtonData { type = ButtonType.Axis, axisNumber = 1 , range = 1.0f} },
				{ EasyKeyCode.Start, 					new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton3 } },
				{ EasyKeyCode.Select,  					new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton0 } },
				{ EasyKeyCode.System, 					new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton16 } },
				{ EasyKeyCode.CenterRight, 				new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton3 } },
				{ EasyKeyCode.CenterLeft, 				new ButtonData { type = ButtonType.Key , key = KeyCode.JoystickButton0 } },
			};
		}
	}
}
