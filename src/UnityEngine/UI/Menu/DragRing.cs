/*
 * Turns a pointer drag around a ring menu's centre into single-step turns of that menu.
 * Instantiate finds the IRing on the target and its centre RectTransform. Each drag start projects
 * that centre to screen space and records the pointer's angle about it. Each drag event measures
 * the angle change since the last event, and Drag wears down a threshold by that change and by
 * pointer movement, calling IRing.Drag once the threshold falls below zero. The threshold,
 * previous angle and screen centre are shared across these calls, so OnBeginDrag must run before
 * OnDrag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace UnityEngine.UI.Menu
{
	/// <summary>
	///  iMenu。藉由拖曳達成的環形菜單控制器。
	/// </summary>
	[AddComponentMenu("UI/iMenu/Controller/DragRing"), DisallowMultipleComponent]
	public class DragRing : IController, IBeginDragHandler, IDragHandler
	{
		public enum ESwitchMode
		{
			Continuous,
			Once,
		}
		/// <summary>
		///  供命中一格所需的轉向力。
		/// </summary>
		private const float SWITCH_THRESHOLD = 80f;
		/// <summary>
		///  所忽略的最低拖曳量。
		/// </summary>
		private const float IGNORE_FLOOR = 2f;


		//*********
		// SERIAL FIELD
		//*********
		[SerializeField, HideInInspector]
		private ESwitchMode m_SwitchMode; //, 切洽的模式
		[SerializeField, HideInInspector]
		private bool m_Reversal; //, 是否反轉滑動。


		//*********
		// PRIVATE FIELD
		//*********
		private readonly Vector2 X_AXIS = new Vector2 (1f, 0f); //, 定義0度的方向。
		private RectTransform m_CenterRectTrans; //, 取得菜單中心的矩形
		private IRing m_Ring; //, 環形菜單，藉由IRing的介面來旋轉控制該菜單。
		/// <summary>
		/// Starts at float.MaxValue on every axis so the first SetCurrCenter can never match it and
		/// always computes the screen centre.
		/// </summary>
		private Vector3 m_CurrCenterWorldPosition = new Vector3 (float.MaxValue, float.MaxValue, float.MaxValue); //, 目前中心位置。
		/// <summary>
		/// Reset to 0 at each drag start, so the first drag event that passes the filters in Drag
		/// turns the ring one step at once.
		/// </summary>
		private float m_CurrThreshold; //, 目前閥值。
		private float m_PrevAngle; //, 上次角度。
		private Vector2 m_Center; //, 環形菜單的螢幕上中心。
		/// <summary>
		/// 切洽的模式。
		/// </summary>
		public ESwitchMode switchMode
		{
			get{ return m_SwitchMode; }
			set
			{ m_SwitchMode = value; }
		}
		/// <summary>
		/// 是否反轉滑動。
		/// </summary>
		public bool reversal
		{
			get{ return m_Reversal; }
			set{ m_Reversal = value; }
		}


		//*********
		// PUBLIC METHOD
		//*********
		/// <summary>
		/// 初始化。
		/// </summary>
		protected override void Instantiate()
		{
			base.Instantiate();
			// m_Target comes from the base controller; without it, or without an IRing on it,
			// m_Ring stays null and Drag does nothing.
			if (m_Target != null)
			{
				m_Ring = m_Target.GetComponent<IRing> (); // 藉由介面API來控制環形菜單
				if (m_Ring != null)
					m_CenterRectTrans = m_Ring.GetCenterRectTransform ();
			}
		}
		/// <summary>
		///  設置目前中心。
		/// </summary>
		private void SetCurrCenter()
		{
			// 重新製作維持設置物件中心的矩形Transform。
			if (m_CenterRectTrans == null && m_Ring != null)
				m_CenterRectTrans = m_Ring.GetCenterRectTransform ();
			
			if (m_CenterRectTrans == null)
				return;

			// 防止任何入力物件需要重新鍊結UI中心，若中心譯點相同，那就直接不在設置或輸入關乎中心的數值。
			if (Mathematic.Approximate (m_CurrCenterWorldPosition, m_CenterRectTrans.position))
				return;
			
			// 中心位置。
			m_CurrCenterWorldPosition = m_CenterRectTrans.position;

			// 重設中心位置。
			m_Center = RectTransformUtility.WorldToScreenPoint(GetComponent<Graphic>().canvas.worldCamera, m_CenterRectTrans.position);
		}
		/// <summary>
        /// IUnity的開始拖曳事件。
        /// </summary>
        /// <param name="eventData">Event data.</param>
        void IBeginDragHandler.OnBeginDrag (PointerEventData eventData)
		{
			// The centre must be current before GetAngle measures the starting angle against it.
			SetCurrCenter ();
			m_CurrThreshold = 0f;
			m_PrevAngle = GetAngle (eventData.position);
		}
		/// <summary>
        /// IUnity的拖曳事件方式。
        /// </summary>
        /// <param name="eventData">Event data.</param>
        void IDragHandler.OnDrag(PointerEventData eventData)
		{
			float currAngle = GetAngle (eventData.position);
			float delta = currAngle - m_PrevAngle;

			// 轉動之角度的絕對值大於180時，表示順逆的關係反轉。
			if (Mathematic.Abs (delta) > 180f)
			{
				// Takes the short way round: with a previous angle of 350 and a current one of 10,
				// delta is -340, which is not above 180, so 360 is added and the turn counts as
				// +20.
				if (delta > 180f)
					delta -= 360f;
				else if (delta < 180f)
					delta += 360f;
			}

			Drag (delta, eventData.delta);

			m_PrevAngle = currAngle;
		}
		/// <summary>
		///  拖曳。
		/// </summary>
		/// <param name="angle">角度。</param>
		/// <param name="delta">差量。</param>
		private void Drag(float angle, Vector2 delta)
		{
			if (m_Ring == null)
				return;
			
			// The pointer's own screen movement for this event; jitters under IGNORE_FLOOR neither
			// wear the threshold nor turn the ring.
			if (delta.magnitude < IGNORE_FLOOR) // 微量時，則跳過
				return;

			if (Mathematic.Approximate(angle, 0f)) // 角度相當小時，則跳過
				return;
			
			// 閥值越小，其值越難使角度命中，該值用來防止誤判使菜單轉動。
			m_CurrThreshold -= Mathematic.Abs(angle) * Time.unscaledDeltaTime * 25f * m_SwitchSpeed; 
			// With the line above, each event lowers the threshold by (|angle| + pointer distance)
			// × frame time × 25 × switch speed. With angle 10, distance 20, frame time 0.016 and
			// speed 1 that is 4 + 8 = 12, so after a re-arm at 80 the seventh such event takes the
			// next step.
			m_CurrThreshold -= delta.magnitude * Time.unscaledDeltaTime * 25f * m_SwitchSpeed; 

			// 角度閥值達到命中線時，
			if (m_CurrThreshold < 0f)
			{
				// 順時針或逆時針
				if (m_Reversal)
					m_Ring.Drag (angle > 0);
				else
					m_Ring.Drag (angle < 0);
				
				// Continuous re-arms at SWITCH_THRESHOLD so a long drag keeps stepping. Once sets
				// float.MaxValue, which a drag cannot wear down, so only OnBeginDrag's reset to 0
				// allows another step.
				switch (m_SwitchMode)
				{
					case ESwitchMode.Continuous: m_CurrThreshold = SWITCH_THRESHOLD; break;
					case ESwitchMode.Once: m_CurrThreshold = float.MaxValue; break;
				}
			}
		}
		/// <summary>
        /// 角度計算。 
        /// </summary>
        private float GetAngle(Vector2 position)
		{
			// Get vector2 of my postion
			Vector2 dragDirection = position - m_Center;

			// Get angle of drag
			float output = Mathematic.GetVectorAngle(dragDirection, X_AXIS);

			// Revert back half of circle..
			if (dragDirection.y < 0)
				output = 360 - output;

			// Points below the centre are mirrored to 360 minus the measured angle, so the values
			// for the upper and lower halves do not overlap.
			return output;
		}
	}
}
