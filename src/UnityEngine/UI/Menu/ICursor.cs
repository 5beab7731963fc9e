/*
 * Base for menu cursors: Awake runs Instantiate and then Initialize once, and Update calls
 * OnUpdate every frame. Subclasses implement Show and Hide for a target transform kept in
 * m_FocusTarget, alongside the shown flag m_IsEnable.
 */
using UnityEngine;

namespace UnityEngine.UI.Menu
{
    /// <summary>
    /// 光标基类
    /// </summary>
    public abstract class ICursor : MonoBehaviour
    {
        protected bool m_IsEnable;
        protected Transform m_FocusTarget;
        public abstract void Show(Transform target);
        public abstract void Hide(Transform target);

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
        protected virtual void Initialize() { }
        /// <summary>
        /// 更新
        /// </summary>
        protected virtual void OnUpdate() { }
    }
}
