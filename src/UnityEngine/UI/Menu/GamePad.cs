/*
 * Gamepad controller that turns pad input, read through an IIntegrationToolConverter, into the h/v
 * values and key clicks that the IControllerEntity base acts on each frame. Direction comes either
 * from the most deflected of the configured axes (d-pad, left stick or both, per operateMode) or
 * from four custom buttons. Listened keys fire on press or on release according to pressMode. In
 * Custom mode, each key's entry in allPressMode decides instead. Input is read from any player, or
 * from playerNumber alone when multiPerson is off.
 */
using UnityEngine;
namespace UnityEngine.UI.Menu{
	[DisallowMultipleComponent]
	[AddComponentMenu("UI/iMenu/Controller/GamePad")]
	public class GamePad : IControllerEntity{
		///////////////////////////////////////////////// 按键设定 ///////////////////////////////////////////////
		[SerializeField][HideInInspector] private ESwitchMode m_SwitchMode = ESwitchMode.Axis;
		[SerializeField][HideInInspector] private EAxisMode m_OperateMode = EAxisMode.Both;
		[SerializeField][HideInInspector] private EPressMode m_PressMode = EPressMode.PressDown;
		/// <summary>
		/// This is the source of all pad readings. If it is left unassigned, Instantiate adds an
		/// IntegrationToolConverter_EasyInput component to this object.
		/// </summary>
		[SerializeField][HideInInspector] private IIntegrationToolConverter m_ToolConverter;
		public enum ESwitchMode {
			/// <summary>
			/// 轴向切换菜单选项
			/// </summary>
			Axis,
			/// <summary>
			/// 指定按键切换菜单选项
			/// </summary>
			CustomButton,
		}
		public enum EPressMode {
			/// <summary>
			/// 按下触发
			/// </summary>
			PressDown,
			/// <summary>
			/// 松开触发
			/// </summary>
			PressUp,
			/// <summary>
			/// 自定义按键触发
			/// </summary>
			Custom,
		}

		/// <summary>
		/// 使用Axis时所用到的参数
		/// </summary>
		EasyAxis[] m_HAxis;
		/// <summary>
		/// These arrays are not serialized, so ResetAxis rebuilds both of them together from
		/// operateMode, and HandlerAxis polls them in order.
		/// </summary>
		EasyAxis[] m_VAxis;

		/// <summary>
		/// 是否由多个玩家控制菜单
		/// </summary>
		[SerializeField][HideInInspector] private bool m_MultiPerson = true;
		public bool multiPerson {get {return m_MultiPerson;}set {m_MultiPerson = value;}}

		/// <summary>
		/// 单人玩家控制菜单时的指定玩家号
		/// </summary>
		[SerializeField][HideInInspector] private int m_PlayerNumber = 1;
		/// <summary>
		/// This is read only when multiPerson is false.
		/// </summary>
		public int playerNumber {get {return m_PlayerNumber;}set {m_PlayerNumber = value;}}

		/// <summary>
		/// 菜单切换方式
		/// </summary>
		public ESwitchMode switchMode {get {return m_SwitchMode;} set {m_SwitchMode = value;}}

		/// <summary>
		/// 菜单切换所使用的按键
		/// </summary>
		[SerializeField][HideInInspector] private EasyKeyCode m_Up = EasyKeyCode.ActionUp;
		[SerializeField][HideInInspector] private EasyKeyCode m_Down = EasyKeyCode.ActionDown;
		[HideInInspector][SerializeField] private EasyKeyCode m_Right = EasyKeyCode.ActionRight;
		[SerializeField][HideInInspector] private EasyKeyCode m_Left = EasyKeyCode.ActionLeft;
		public EasyKeyCode up {get {return m_Up;} set {m_Up = value;}}
		public EasyKeyCode down {get {return m_Down;} set {m_Down = value;}}
		public EasyKeyCode right {get {return m_Right;} set {m_Right = value;}}
		public EasyKeyCode left {get {return m_Left;} set {m_Left = value;}}

		/// <summary>
		/// 方向轴使用的轴向
		/// </summary>
		public EAxisMode operateMode {get {return m_OperateMode;} set {m_OperateMode = value;ResetAxis();}}

		/// <summary>
		/// 触发模式
		/// </summary>
		public EPressMode pressMode {get {return m_PressMode;} set {m_PressMode = value;}}

		/// <summary>
		/// 按键触发类型(因为在切换菜单时如果同时按下确认键，会造成同时触发切换的情况)
		/// </summary>
		[SerializeField][HideInInspector] private EPressMode[] m_AllPressMode = new EPressMode[14];
		/// <summary>
		/// GetPressMode indexes this by a listened key's EasyKeyCode value minus 5000, and only
		/// when pressMode is Custom. An index at or past the array's length falls back to
		/// PressDown.
		/// </summary>
		public EPressMode[] allPressMode {get {return m_AllPressMode;} set {m_AllPressMode = value;}}

		/// <summary>
		/// 需要监听的按键
		/// </summary>
		private EasyKeyCode[] m_ListenKeys = new EasyKeyCode[]{
			EasyKeyCode.ActionRight,
			EasyKeyCode.ActionDown,
			EasyKeyCode.ActionLeft,
			EasyKeyCode.ActionUp,
			EasyKeyCode.ShoulderTopRight,
			EasyKeyCode.ShoulderTopLeft,
			EasyKeyCode.ShoulderBottomRight,
			EasyKeyCode.ShoulderBottomLeft,
			EasyKeyCode.RightStick,
			EasyKeyCode.LeftStick,
			EasyKeyCode.CenterRight,
			EasyKeyCode.CenterLeft,
			EasyKeyCode.System,
			EasyKeyCode.TouchPad,
		};
		public override EasyKeyCode[] listenKeys {get {return m_ListenKeys;}}

		/// <summary>
		/// 初始化
		/// </summary>
		protected override void Instantiate() {
			base.Instantiate();
			// This gives HandlerAxis and HandlerKey a converter when none was assigned in the
			// inspector.
			if (m_ToolConverter == null) {
				m_ToolConverter = gameObject.AddComponent<IntegrationToolConverter_EasyInput>();
			}
			// The axis arrays are built here because only operateMode survives serialization.
			ResetAxis();
		}

		/// <summary>
		/// 重置轴向信息
		/// </summary>
		private void ResetAxis()
		{
			// Each mode lists the axes to poll. Any other value leaves the previous arrays as they
			// were.
			switch (m_OperateMode) {
				case EAxisMode.Both:
					m_HAxis = new EasyAxis[]{EasyAxis.DPadX,EasyAxis.LeftStickX};
					m_VAxis = new EasyAxis[]{EasyAxis.DPadY,EasyAxis.LeftStickY};
					break;
				
				case EAxisMode.OnlyDpad:
					m_HAxis = new EasyAxis[]{EasyAxis.DPadX};
					m_VAxis = new EasyAxis[]{EasyAxis.DPadY};
					break;

				case EAxisMode.OnlyLeftStick:
					m_HAxis = new EasyAxis[]{EasyAxis.LeftStickX};
					m_VAxis = new EasyAxis[]{EasyAxis.LeftStickY};
					break;
			}
		}

		/// <summary>
		/// 处理轴向
		/// </summary>
		/// <param name="h"></param>
		/// <param name="v"></param>
		protected override void HandlerAxis(ref float h, ref float v)
		{
			// Anyone reads every player's input when several may control the menu; otherwise
			// playerNumber is 1-based, so player 1 maps to 0.
			EPlayer player = multiPerson ? EPlayer.Anyone : (EPlayer)(playerNumber-1);

			switch (m_SwitchMode) {
				case ESwitchMode.Axis:
				{
					// This rebuilds the arrays if they have not been built yet.
					if (m_HAxis == null || m_VAxis == null) {
						ResetAxis();
					}
					// 轴向
					for (int i = 0; i < m_HAxis.Length; i++){
						float horizontal = m_ToolConverter.GetAxis(m_HAxis[i],player);
						// The code keeps whichever axis is deflected furthest, sign included. For
						// example, a d-pad value of 0 and a stick value of -0.6 give h = -0.6.
						if (Mathematic.Abs(horizontal) > Mathematic.Abs(h)){
							h = horizontal;
						}
					}
					for (int i = 0; i < m_VAxis.Length; i++){
						float vertical = m_ToolConverter.GetAxis(m_VAxis[i],player);
						if (Mathematic.Abs(vertical) > Mathematic.Abs(v)){
							v = vertical;
						}
					}
					break;
				}

				// Opposite buttons are subtracted, so holding right and left with equal readings
				// cancels h to 0.
				case ESwitchMode.CustomButton:
					// 轴向
					h += m_ToolConverter.GetAxis(m_Right,player);
					h -= m_ToolConverter.GetAxis(m_Left,player);
					v += m_ToolConverter.GetAxis(m_Up,player);
					v -= m_ToolConverter.GetAxis(m_Down,player);
					break;
			}
		}

		/// <summary>
		/// 处理按键
		/// </summary>
		protected override void HandlerKey()
		{
			EPlayer player = multiPerson ? EPlayer.Anyone : (EPlayer)(playerNumber-1);

			// 按键
			for (int i = 0; i < m_ListenKeys.Length; i++){
				// A key's press mode comes from GetPressMode. If that returns Custom (an
				// allPressMode entry set to Custom), neither case matches and the key is not
				// clicked.
				switch (GetPressMode((int)m_ListenKeys[i] - 5000)) {
					case EPressMode.PressDown:
						if (m_ToolConverter.GetKeyDown(m_ListenKeys[i],player)){
							Click(m_ListenKeys[i]);
						}
						break;

					case EPressMode.PressUp:
						if (m_ToolConverter.GetKeyUp(m_ListenKeys[i],player)){
							Click(m_ListenKeys[i]);
						}
						break;
				}
			}
		}

		/// <summary>
		/// 获得按键触发类型
		/// </summary>
		/// <returns></returns>
		private EPressMode GetPressMode(int keyNumber)
		{
			// 如果不存在Custom类型
			if (m_PressMode != EPressMode.Custom) {
				// Outside Custom mode, every key shares the single pressMode.
				return m_PressMode;
			}else if (keyNumber < m_AllPressMode.Length) {
				return m_AllPressMode[keyNumber];
			}

			// A key whose index is past the end of allPressMode falls back to PressDown.
			return EPressMode.PressDown;
		}
	}
}
