/*
 * Runs a page transition in which the source page fades out and the next page fades in at the same
 * time. Execute records the callback, starts both fades, and each fade's completion handler
 * finishes its own side. When there is a next page, m_OnFinished is raised from the fade-in
 * handler; otherwise it is raised from the fade-out handler. The instantly flag decides whether
 * the next page becomes operable and focused before its fade or only after it.
 */
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.UI.Menu
{
    /// <summary>
    /// Exchange Page Strategy: execute at the same time.
    /// </summary>
    public class ExchangePage_Simultaneously : IExchangePage
    {
        public ExchangePage_Simultaneously()
            : base()
        { }

        /// <summary>
        /// Exchange Page: Exit source page and enter next page at the same time.
        /// </summary>
        /// <param name="infor">Infor.</param>
        /// <param name="onFinished">On finished.</param>
        public override void Execute(NavigationInfor infor, UnityAction<NavigationInfor> onFinished)
        {
            // The base call stores onFinished in m_OnFinished, which both completion handlers
            // read, so it must happen before any fade starts.
            base.Execute(infor, onFinished);

            // The source page stays operable only when it will remain shown and is not marked
            // inoperative.
            infor.sourcePage.operating = !infor.hideSource && !infor.inoperative;
            infor.sourcePage.FadeOut(OnSourceFadeOutFinished, infor);
            if (infor.nextPage != null)
            {
                // Moving the page to the last sibling position makes it draw above its siblings
                // during the cross-fade.
                infor.nextPage.GetComponent<RectTransform>().SetSiblingIndex(int.MaxValue);
                infor.nextPage.SetVisible(true);
                // With instantly set, input and focus go to the next page before it has faded in.
                // Otherwise OnNextFadeInFinished does this.
                if (infor.instantly == true)
                {
                    infor.nextPage.operating = true;
                    IMenu nextMenu = infor.nextPage as IMenu;
                    if (nextMenu != null)
                    {
                        nextMenu.SetFocus();
                    }
                }
                infor.nextPage.FadeIn(OnNextFadeInFinished, infor);
            }
        }

        private void OnSourceFadeOutFinished(NavigationInfor infor)
        {
            // The page is hidden only after its fade has played, so the fade stays visible.
            infor.sourcePage.SetVisible(!infor.hideSource);
            IMenu sourceMenu = infor.sourcePage as IMenu;
            if (sourceMenu != null)
            {
                // Resetting takes precedence over a plain defocus. The argument tells
                // ResetToFirstOption whether focus should be kept.
                if (infor.resetSourceIndex == true)
                {
                    sourceMenu.ResetToFirstOption(!infor.defocusSource);
                }
                else if (infor.defocusSource == true)
                {
                    sourceMenu.Defocus();
                }
            }

            // When a next page exists, completion is reported from its fade-in handler, so this
            // check prevents a second call.
            if (infor.nextPage == null && m_OnFinished != null)
            {
                m_OnFinished(infor);
            }
        }

        private void OnNextFadeInFinished(NavigationInfor infor)
        {
            if (infor.instantly == false)
            {
                infor.nextPage.operating = true;
                IMenu nextMenu = infor.nextPage as IMenu;
                if (nextMenu != null)
                {
                    nextMenu.SetFocus();
                }
            }

            if (m_OnFinished != null)
            {
                m_OnFinished(infor);
            }
        }
    }
}
