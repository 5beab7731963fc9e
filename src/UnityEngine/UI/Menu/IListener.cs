/*
 * Base for components that react to an IMenu's click and option-change events through OnClickCell
 * and OnChange. Awake subscribes them to the serialized target menu via Initialize, and the
 * targetMenu setter moves the subscriptions from the old menu to the new one.
 */
using UnityEngine.Events;
using UnityEngine;

namespace UnityEngine.UI.Menu
{
    /// <summary>
    /// 菜单监听者
    /// </summary>
    public abstract class IListener : MonoBehaviour
    {
        [HideInInspector, SerializeField]
        private IMenu m_TargetMenu;

        public IMenu targetMenu
        {
            get { return m_TargetMenu; }
            set
            {
                // Unsubscribing first keeps the previous menu from calling this listener. Setting
                // the same menu again removes and re-adds the handlers, and setting null just
                // leaves them removed.
                if (m_TargetMenu != null)
                {
                    m_TargetMenu.RemoveOnClickListener(OnClickCell);
                    m_TargetMenu.RemoveOnChangeOptionListener(OnChange);
                }
                m_TargetMenu = value;
                if (m_TargetMenu == null)
                    return;
                m_TargetMenu.AddOnClickListener(OnClickCell);
                m_TargetMenu.AddOnChangeOptionListener(OnChange);
            }
        }

        private void Awake()
        {
            Instantiate();
            Initialize();
        }

        private void Update()
        {
            OnUpdate();
        }
        /// <summary>
        /// 初始化
        /// </summary>
        protected virtual void Instantiate() { }
        /// <summary>
        /// 初始化
        /// </summary>
        protected virtual void Initialize()
        {
            if (m_TargetMenu == null)
                return;
            m_TargetMenu.AddOnClickListener(OnClickCell);
            m_TargetMenu.AddOnChangeOptionListener(OnChange);
        }
        /// <summary>
        /// 更新
        /// </summary>
        protected virtual void OnUpdate() { }
        /// <summary>
        /// Cell点击事件
        /// </summary>
        protected virtual void OnClickCell(int index, EasyKeyCode key, int parameter) { }
        /// <summary>
        /// 更改选项事件
        /// </summary>
        protected virtual void OnChange(int index, EDirection direction, EChangeResult result) { }
        protected virtual void Reset()
        {
            // Unity calls Reset in the editor when the component is added; the field is set
            // directly, so subscription waits for Initialize.
            m_TargetMenu = GetComponent<IMenu>();
        }
    }
}
