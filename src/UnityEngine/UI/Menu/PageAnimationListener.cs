/*
 * Receives the end event that FadeAnimation adds to its clips and forwards it to the last handler
 * given to Listen.
 */
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.UI.Menu
{
    public class PageAnimationListener : MonoBehaviour
    {
        private UnityAction m_OnFinished;

        public void Listen(UnityAction onFinished)
        {
            m_OnFinished = onFinished;
        }

        public void OnAnimationFinished()
        {
            if(m_OnFinished != null)
                m_OnFinished();
        }
    }
}
