/*
 * Turns the direction values that a subclass reports into repeated ChangeOption calls on the
 * target's IOperator, and forwards key presses as Click. Each frame, OnUpdate asks HandlerAxis for
 * h and v. It grows one accumulator per pressed direction by unscaled time times a rate set by the
 * speed mode, and switches options when an accumulator passes 0.2; then it calls HandlerKey.
 * Instantiate must resolve the IOperator before Initialize subscribes to its opera switch. That
 * switch enables or disables this component and clears the accumulators.
 */
using UnityEngine;
namespace UnityEngine.UI.Menu{
	public abstract class IControllerEntity : IController {
		/// <summary>
		/// 阈值.大于该值时，开始改变按钮.
		/// </summary>
		const float SWITCH_THRESHOLD = 0.2f;
		
		#region 速度模式
		public enum ESpeedMode {
			/// <summary>
			/// 匀速
			/// </summary>
			Isokinetic,
			/// <summary>
			/// 加速
			/// </summary>
			Increment,
			/// <summary>
			/// 一次
			/// </summary>
			Once,
		}
		[SerializeField][HideInInspector] private ESpeedMode m_SpeedMode = ESpeedMode.Increment;
		/// <summary>
		/// The curve is used only in Increment mode, sampled by hold time in seconds. Reset makes
		/// it rise from 0 to 1 over one second.
		/// </summary>
		[SerializeField][HideInInspector] private AnimationCurve m_Curve;
		public ESpeedMode speedMode {get {return m_SpeedMode;} set {m_SpeedMode = value;}}
		public AnimationCurve curve {get {return m_Curve;} set {m_Curve = value;}}
		#endregion

		#region About Option Switch Control
		/// <summary>
		/// 需要监听的按键
		/// </summary>
		public abstract EasyKeyCode[] listenKeys {get;}

		/// <summary>
		/// 菜单切换的控制
		/// </summary>
		private IOperator m_Menu;
		private float m_DirectionKeepTime = 0;
		/// <summary>
		/// Set after the first switch of a hold, so ChangeOption receives true only on that first
		/// switch.
		/// </summary>
		private bool m_IsHold = false;
		/// <summary>
		/// These are the right, left, up and down accumulators. A switch fires when one of them
		/// exceeds SWITCH_THRESHOLD.
		/// </summary>
		private float m_XDeltaP;
		private float m_XDeltaN;
		private float m_YDeltaP;
		private float m_YDeltaN;
		/// <summary>
		/// 初始化
		/// </summary>
		protected override void Instantiate(){
			base.Instantiate();
			if (m_Target != null) {
				// The IOperator is resolved in Awake before Initialize subscribes. With no target,
				// OnUpdate returns early and the controller does nothing.
				m_Menu = m_Target.GetComponent<IOperator> ();
			}
		}

		/// <summary>
		/// 初始化监听
		/// </summary>
		protected override void Initialize(){
			base.Initialize();

			if (m_Menu == null) {
				return;
			}

			m_Menu.AddOperaSwitchListener (OnOperaSwitch);
		}

		/// <summary>
		/// 当操作菜单切换时
		/// </summary>
		/// <param name="sw"></param>
		private void OnOperaSwitch(bool sw){
			// The component follows the menu's operating flag, and disabling it stops Update.
			// Zeroing the accumulators means a direction still held across the switch needs a full
			// 0.2 of accumulation before it fires.
			enabled = sw;
			
			m_XDeltaP = 0;
			m_XDeltaN = 0;
			m_YDeltaP = 0;
			m_YDeltaN = 0;
		}

		/// <summary>
		/// 处理轴向
		/// </summary>
		protected abstract void HandlerAxis(ref float h, ref float v);

		/// <summary>
		/// 处理按键
		/// </summary>
		protected abstract void HandlerKey();

		/// <summary>
		/// 刷新
		/// </summary>
		protected override void OnUpdate(){
			base.OnUpdate();

			if (m_Menu == null) {
				return;
			}

			float h = 0f;
			float v = 0f;

			HandlerAxis(ref h, ref v);

			// 处理轴
			if (!Mathematic.Approximate(h, 0) || !Mathematic.Approximate(v, 0)) {
				float timeSpace = m_SwitchSpeed;
				switch (m_SpeedMode) {
					case ESpeedMode.Isokinetic:
						break;
					case ESpeedMode.Increment:
						m_DirectionKeepTime += Time.unscaledDeltaTime;
						// The rate ramps from switchSpeed toward 2.5 as the curve rises. For
						// example, switchSpeed 1 with a curve value of 0.5 gives 1 + 1.5×0.5 =
						// 1.75.
						timeSpace = m_SwitchSpeed + (2.5f - m_SwitchSpeed) * m_Curve.Evaluate (m_DirectionKeepTime);
						timeSpace = Mathematic.Clamp(timeSpace, 0.5f, 2.5f);
						break;
					case ESpeedMode.Once:
						// The first switch still fires at once from the primed accumulators, but a
						// straight hold repeats only after 0.2/0.001 = 200 s.
						timeSpace = 0.001f;
						break;
				}
				// Diagonal input advances both axes at 0.71 of the rate, roughly 1/√2.
				bool tilt = (!Mathematic.Approximate(h, 0) && !Mathematic.Approximate(v, 0));


				if (v > 0) {
					m_YDeltaP += Time.unscaledDeltaTime * timeSpace * (tilt? 0.71f : 1f);
				} else if (v < 0) {
					m_YDeltaN += Time.unscaledDeltaTime * timeSpace * (tilt? 0.71f : 1f);
				}

				if (h > 0) {
					m_XDeltaP += Time.unscaledDeltaTime * timeSpace * (tilt? 0.71f : 1f);
				} else if (h < 0){
					m_XDeltaN += Time.unscaledDeltaTime * timeSpace * (tilt? 0.71f : 1f);
				}

				//往上切
				if (m_YDeltaP > SWITCH_THRESHOLD) {
					m_YDeltaP = 0;
					// After a vertical switch, the horizontal accumulators restart at 0.058. A
					// diagonal hold then needs another 0.142 before it switches horizontally. A
					// horizontal switch does the same to the vertical accumulators.
					m_XDeltaP = 0.058f;
					m_XDeltaN = 0.058f;

					m_Menu.ChangeOption(EDirection.Up,!m_IsHold); 
					m_IsHold = true;
				//往下切
				} else if (m_YDeltaN > SWITCH_THRESHOLD) {
					m_YDeltaN = 0;
					m_XDeltaP = 0.058f;
					m_XDeltaN = 0.058f;

					m_Menu.ChangeOption(EDirection.Down,!m_IsHold);
					m_IsHold = true;
				}
				
				//往右切
				if (m_XDeltaP > SWITCH_THRESHOLD) {
					m_XDeltaP = 0;
					m_YDeltaP = 0.058f;
					m_YDeltaN = 0.058f;

					m_Menu.ChangeOption(EDirection.Right, !m_IsHold);
					m_IsHold = true;
				//往左切	
				} else if (m_XDeltaN > SWITCH_THRESHOLD) {
					m_XDeltaN = 0;
					m_YDeltaP = 0.058f;
					m_YDeltaN = 0.058f;

					m_Menu.ChangeOption(EDirection.Left, !m_IsHold);
					m_IsHold = true;
				}	
			//处理没有轴的情况
			} else {
				// With no input, every accumulator is primed at the threshold, so a new press
				// passes it on its first frame and switches at once. The hold time and the hold
				// flag are cleared as well.
				m_XDeltaP = SWITCH_THRESHOLD;
				m_XDeltaN = SWITCH_THRESHOLD;
				m_YDeltaP = SWITCH_THRESHOLD;
				m_YDeltaN = SWITCH_THRESHOLD;
				m_DirectionKeepTime = 0;
				m_IsHold = false;
			}

			HandlerKey();
		}

		/// <summary>
		/// 模拟点击
		/// </summary>
		/// <param name="key"></param>
		protected void Click(EasyKeyCode key) {
			m_Menu.Click(key);
		}
		#endregion

		protected override void Reset()
		{
			base.Reset();
			
			// This is the default Increment curve: 0 at time 0 and 1 at one second, with an
			// in-tangent of 2 at the end.
			Keyframe[] ks = new Keyframe[]{new Keyframe(0,0),new Keyframe(1, 1.0f)};
			ks[1].inTangent = 2;
			this.m_Curve = new AnimationCurve (ks);
		}
	}
}
