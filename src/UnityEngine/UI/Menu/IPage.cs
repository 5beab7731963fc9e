/*
 * Base for any page that can be shown, hidden and faded, with an operating switch that subclasses
 * define. Fades go through an IFade component on the same object; without one, the finish callback
 * runs at once with the given data.
 */
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.UI.Menu
{
    public abstract class IPage : MonoBehaviour
    {
        private IFade m_FadeTool;
        
        public abstract bool operating
        {
            get; set;
        }

        public virtual void SetVisible(bool isShow)
        {
            // Showing or hiding toggles the whole object.
            gameObject.SetActive(isShow);
        }

        public void FadeIn(UnityAction<NavigationInfor> onFinished, NavigationInfor data)
        {
            // Looked up on first use and cached; a page without a fade component searches again on
            // every fade.
            if (m_FadeTool == null)
                m_FadeTool = GetComponent<IFade>();
            if (m_FadeTool != null)
                m_FadeTool.FadeIn(onFinished, data);
            else if (onFinished != null)
                onFinished(data);
        }
        public void FadeOut(UnityAction<NavigationInfor> onFinished, NavigationInfor data)
        {
            if (m_FadeTool == null)
                m_FadeTool = GetComponent<IFade>();
            if (m_FadeTool != null)
                m_FadeTool.FadeOut(onFinished, data);
            else if (onFinished != null)
                onFinished(data);
        }
    }
}
