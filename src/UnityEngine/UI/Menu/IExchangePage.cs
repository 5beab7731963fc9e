using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.UI.Menu
{
    /// <summary>
    /// Abstract base for Exchange Pages
    /// </summary>
    public abstract class IExchangePage
    {
        /// <summary>
        /// OnFinished callback
        /// </summary>
        protected UnityAction<NavigationInfor> m_OnFinished;

        /// <summary>
        /// Executed when current page exits.
        /// </summary>
        /// <param name="infor">Informatin of pages when exits</param>
        /// <param name="onFinished">Callback when Executing finished</param>
        public virtual void Execute(NavigationInfor infor, UnityAction<NavigationInfor> onFinished)
        {
            // Stored so the subclass can report completion later from a fade callback; overrides
            // must call this before starting any fade.
            m_OnFinished = onFinished;
        }
    }
}
