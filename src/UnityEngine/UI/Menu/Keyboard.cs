/*
 * Keyboard controller that reads keys through EasyInput. HandlerAxis sets h and v to ±1 from the
 * first change group that has a held horizontal or vertical key, and the IControllerEntity base
 * turns these into option switches. HandlerKey clicks each of the 62 listened keys on press or on
 * release according to pressMode. Keys in reverseKeys use the opposite mode.
 */
using System.Collections.Generic;
using UnityEngine;
namespace UnityEngine.UI.Menu{
	[AddComponentMenu("UI/iMenu/Controller/Keyboard")]
	[DisallowMultipleComponent]
	public class Keyboard : IControllerEntity{
		public enum EPressMode {
			/// <summary>
			/// 按下触发
			/// </summary>
			PressDown,
			/// <summary>
			/// 松开触发
			/// </summary>
			PressUp,
		}
		/// <summary>
		/// 菜单切换的按键设定
		/// </summary>
		[SerializeField][HideInInspector] private EPressMode m_PressMode = EPressMode.PressDown;

		/// <summary>
		/// 反转触发模式的按键
		/// </summary>
		public List<EasyKeyCode> reverseKeys;

		/// <summary>
		/// One set of four direction keys. Several groups let different key sets move the
		/// selection.
		/// </summary>
		[System.Serializable] public struct ChangeGroup{
			public EasyKeyCode up;
			public EasyKeyCode down;
			public EasyKeyCode right;
			public EasyKeyCode left;
		}

		/// <summary>
		/// By default there is one group on the arrow keys. If this is null or empty, HandlerAxis
		/// leaves h and v at zero.
		/// </summary>
		public ChangeGroup[] allChangeGroup = new ChangeGroup[1] {
			new ChangeGroup(){
				up = EasyKeyCode.UpArrow,
				down = EasyKeyCode.DownArrow,
				right = EasyKeyCode.RightArrow,
				left = EasyKeyCode.LeftArrow,	
			}
		};

		/// <summary>
		/// 需要监听的按键
		/// </summary>
		private EasyKeyCode[] m_ListenKeys = new EasyKeyCode[]{
			EasyKeyCode.RightAlt,				// 键右边的Alt键
			EasyKeyCode.LeftAlt,				// 键左边的Alt键
			EasyKeyCode.RightControl,			// 键右边的Ctrl键
			EasyKeyCode.LeftControl,			// 键左边的Ctrl键
			EasyKeyCode.RightShift,				// 键右边的Shift键
			EasyKeyCode.LeftShift,				// 键左边的Shift键
			EasyKeyCode.Return,					// 回车键
			EasyKeyCode.Delete,					// Delete键
			EasyKeyCode.Backspace,				// Backspace键
			EasyKeyCode.UpArrow,				// ↑
			EasyKeyCode.DownArrow,				// ↓
			EasyKeyCode.RightArrow,				// →
			EasyKeyCode.LeftArrow,				// ←
			EasyKeyCode.F1,						// F1键
			EasyKeyCode.F2,						// F2键
			EasyKeyCode.F3,						// F3键
			EasyKeyCode.F4,						// F4键
			EasyKeyCode.F5,						// F5键
			EasyKeyCode.F6,						// F6键
			EasyKeyCode.F7,						// F7键
			EasyKeyCode.F8,						// F8键
			EasyKeyCode.F9,						// F9键
			EasyKeyCode.F10,					// F10键
			EasyKeyCode.F11,					// F11键
			EasyKeyCode.F12,					// F12键
			EasyKeyCode.A,
			EasyKeyCode.B,
			EasyKeyCode.C,
			EasyKeyCode.D,
			EasyKeyCode.E,
			EasyKeyCode.F,
			EasyKeyCode.G,
			EasyKeyCode.H,
			EasyKeyCode.I,
			EasyKeyCode.J,
			EasyKeyCode.K,
			EasyKeyCode.L,
			EasyKeyCode.M,
			EasyKeyCode.N,
			EasyKeyCode.O,
			EasyKeyCode.P,
			EasyKeyCode.Q,
			EasyKeyCode.R,
			EasyKeyCode.S,
			EasyKeyCode.T,
			EasyKeyCode.U,
			EasyKeyCode.V,
			EasyKeyCode.W,
			EasyKeyCode.X,
			EasyKeyCode.Y,
			EasyKeyCode.Z,
			EasyKeyCode.KeypadEnter,			// 小键盘Enter键
			EasyKeyCode.Keypad0,				// 小键盘的0键
			EasyKeyCode.Keypad1,				// 小键盘的1键
			EasyKeyCode.Keypad2,				// 小键盘的2键
			EasyKeyCode.Keypad3,				// 小键盘的3键
			EasyKeyCode.Keypad4,				// 小键盘的4键
			EasyKeyCode.Keypad5,				// 小键盘的5键
			EasyKeyCode.Keypad6,				// 小键盘的6键
			EasyKeyCode.Keypad7,				// 小键盘的7键
			EasyKeyCode.Keypad8,				// 小键盘的8键
			EasyKeyCode.Keypad9,				// 小键盘的9键
		};
		/// <summary>
		/// The arrow keys appear both in this list and in the default change group, so one arrow
		/// press both moves the selection and is sent as a Click.
		/// </summary>
		public override EasyKeyCode[] listenKeys {get {return m_ListenKeys;}}

		/// <summary>
		/// 菜单切换的按键设定
		/// </summary>
		public EPressMode pressMode {
			get {
				return m_PressMode;
			}
			set {
				m_PressMode = value;
			}
		}

		protected override void HandlerAxis(ref float h, ref float v)
		{
			if (allChangeGroup != null) {
				for (int i = 0; i < allChangeGroup.Length; i++) {
					// Left is checked after right, so holding both in one group gives h = -1.
					if (EasyInput.GetKey(allChangeGroup[i].right)) {
						h = 1;
					}
					if (EasyInput.GetKey(allChangeGroup[i].left)) {
						h = -1;
					}
					// The scan stops at the first group that gave a horizontal direction.
					if (!Mathematic.Approximate(h, 0)) {
						break;
					}
				}

				// Vertical keys are scanned independently, so h and v may come from different
				// groups. Down wins over up within a group.
				for (int i = 0; i < allChangeGroup.Length; i++) {
					if (EasyInput.GetKey(allChangeGroup[i].up)) {
						v = 1;
					}
					if (EasyInput.GetKey(allChangeGroup[i].down)) {
						v = -1;
					}
					if (!Mathematic.Approximate(v, 0)) {
						break;
					}
				}
			}
		}

		protected override void HandlerKey(){
			// A null list is replaced by an empty one so that the Contains check below can run.
			if (reverseKeys == null) {
				reverseKeys = new List<EasyKeyCode>();
			}

			for (int i = 0; i < m_ListenKeys.Length; i++) {
				// Contains scans reverseKeys linearly for each listened key, every frame.
				switch (GetPressMode(reverseKeys.Contains(m_ListenKeys[i]))) {
					case EPressMode.PressDown:
						if (EasyInput.GetKeyDown(m_ListenKeys[i])) {
							Click(m_ListenKeys[i]);
						}
						break;
					
					case EPressMode.PressUp:
						if (EasyInput.GetKeyUp(m_ListenKeys[i])) {
							Click(m_ListenKeys[i]);
						}
						break;
				}
			}
		}

		/// <summary>
		/// Reversal swaps the two modes: PressDown becomes PressUp and the reverse. Without
		/// reversal, pressMode is used as it is.
		/// </summary>
		private EPressMode GetPressMode(bool reverse) {
			int newIndex;
			if (reverse) {
				if (m_PressMode == EPressMode.PressDown) {
					newIndex = 1;
				} else {
					newIndex = 0;
				}
			} else {
				newIndex = (int)m_PressMode;
			}
			// This relies on PressDown being 0 and PressUp being 1 in the enum order.
			return (EPressMode)newIndex;
		}
	}
}
