/*
 * Base for clickable menu elements. Unity's EventSystem calls its pointer handlers, and each
 * press, release and click is reported to two callbacks: a single one that SetClickCallback
 * replaces, and a multicast list of added listeners. Each report carries the button mapped to
 * EasyKeyCode, the event mode and clickParameter. A click is dropped if the pointer moved too far
 * since the press, and a second quick click of the same button also reports DoubleClick.
 */
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI.Menu
{
    public abstract class IClick : MonoBehaviour, IPointerClickHandler, IPointerUpHandler, IPointerDownHandler
    {
        /// <summary>
        /// Seconds allowed between the clicks of a double click, measured with realtimeSinceStartup
        /// so time scale does not change it.
        /// </summary>
        private const float DOUBLE_CLICK_INTERVAL = 0.2f;

        /// <summary>
        /// 事件模式
        /// </summary>
        public enum EClickMode
        {
            Click,          // 按键单击
            DoubleClick,    // 按键双击
            PressDown,      // 按下
            PressUp,        // 弹起
        }

        private UnityAction<EasyKeyCode, EClickMode, int> m_OnClick;

        private EasyKeyCode m_PrevKey;
        private float m_PrevClickTime;
        private Vector2 m_OnDownPosition;
        /// <summary>
        /// The base reports 0 and ignores writes; SubCell overrides it with a stored value.
        /// </summary>
        public virtual int clickParameter { get { return 0; } set { } }

        private UnityAction<EasyKeyCode, EClickMode, int> m_OnClickEvent;
        /// <summary>
        /// Compared with the squared pointer distance, so a click counts only if the pointer moved
        /// at most about 3.16 pixels: 3 px gives 9 and passes, 4 px gives 16 and is dropped.
        /// </summary>
        private float m_ClickEffectiveDistance = 10f;

        /// <summary>
        /// 设置单击事件回调
        /// </summary>
        public void SetClickCallback(UnityAction<EasyKeyCode, EClickMode, int> onClick)
        {
            m_OnClick = onClick;
        }
        public void AddOnClickListener(UnityAction<EasyKeyCode, EClickMode, int> onClick)
        {
            m_OnClickEvent += onClick;
        }
        public void RemoveOnClickListener(UnityAction<EasyKeyCode, EClickMode, int> onClick)
        {
            m_OnClickEvent -= onClick;
        }
        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            if ((m_OnDownPosition - eventData.position).sqrMagnitude > m_ClickEffectiveDistance)
                return;
            EasyKeyCode code = ConvertToKeyCode(eventData.button);
            if (m_OnClick != null)
            {
                m_OnClick(code, EClickMode.Click, clickParameter);
            }
            if (m_OnClickEvent != null)
            {
                m_OnClickEvent(code, EClickMode.Click, clickParameter);
            }

            // Click is always reported first: Mouse0 clicks at 1.00 s and 1.15 s report Click,
            // then Click and DoubleClick, and zeroing the time makes a third quick click start a
            // new pair.
            if ((Time.realtimeSinceStartup - m_PrevClickTime) < DOUBLE_CLICK_INTERVAL)
            {
                if (m_PrevKey == code)
                {
                    if (m_OnClick != null)
                    {
                        m_OnClick(code, EClickMode.DoubleClick, clickParameter);
                    }
                    if (m_OnClickEvent != null)
                    {
                        m_OnClickEvent(code, EClickMode.DoubleClick, clickParameter);
                    }
                    m_PrevClickTime = 0f;
                }
                else
                {
                    // A different button within the interval starts a new pair with that button.
                    m_PrevKey = code;
                    m_PrevClickTime = Time.realtimeSinceStartup;
                }
            }
            else
            {
                m_PrevKey = code;
                m_PrevClickTime = Time.realtimeSinceStartup;
            }
        }
        void IPointerUpHandler.OnPointerUp(PointerEventData eventData)
        {
            EasyKeyCode code = ConvertToKeyCode(eventData.button);
            if (m_OnClick != null)
            {
                m_OnClick(code, EClickMode.PressUp, clickParameter);
            }
            if (m_OnClickEvent != null)
            {
                m_OnClickEvent(code, EClickMode.PressUp, clickParameter);
            }
        }
        void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
        {
            // Stored for the movement check in OnPointerClick.
            m_OnDownPosition = eventData.position;
            EasyKeyCode code = ConvertToKeyCode(eventData.button);
            if (m_OnClick != null)
            {
                m_OnClick(code, EClickMode.PressDown, clickParameter);
            }
            if (m_OnClickEvent != null)
            {
                m_OnClickEvent(code, EClickMode.PressDown, clickParameter);
            }
        }
        private EasyKeyCode ConvertToKeyCode(PointerEventData.InputButton button)
        {
            switch (button)
            {
                case PointerEventData.InputButton.Left: return EasyKeyCode.Mouse0;
                // Right maps to Mouse1 and Middle to Mouse2, as Unity numbers the mouse buttons.
                case PointerEventData.InputButton.Middle: return EasyKeyCode.Mouse2;
                case PointerEventData.InputButton.Right: return EasyKeyCode.Mouse1;
            }
            // Any value outside the three cases gives EasyKeyCode.None.
            return EasyKeyCode.None;
        }

    }
}
