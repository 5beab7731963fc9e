/*
 * Connects one page's menu events to navigation rules. Set stores the page index and two handlers
 * and, if the source page is a menu, subscribes to its click and change events. Each event is
 * tested against every rule of the matching type. Every rule that matches, not only the first,
 * calls the handler with a NavigationInfor built from that rule.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.UI.Menu
{
    [Serializable]
    public class PageData
    {
        public List<ListenerData> allNavigationDatas = new List<ListenerData>();
        public Vector2 position;
        public IPage sourcePage;
        private int pageIndex;
        private UnityAction<int, EasyKeyCode, int, NavigationInfor> m_OnClick;
        private UnityAction<int, EDirection, EChangeResult, NavigationInfor> m_OnChange;

        /// <summary>
        /// Each call adds another subscription to the menu's events.
        /// </summary>
        public void Set(int pageIndex, UnityAction<int, EasyKeyCode, int, NavigationInfor> onClick, UnityAction<int, EDirection, EChangeResult, NavigationInfor> onChange)
        {
            this.pageIndex = pageIndex;
            this.m_OnClick = onClick;
            this.m_OnChange = onChange;

            // A page that is not a menu raises no events here, so only the index and handlers are
            // stored.
            IMenu menu = sourcePage as IMenu;
            if (menu != null)
            {
                menu.AddOnClickListener(OnClick);
                menu.AddOnChangeOptionListener(OnChange);
            }
        }

        private void OnClick(int index, EasyKeyCode key, int sub)
        {
            // Loops over all rules without stopping, so two matching rules give two calls.
            for (int i = 0; i < allNavigationDatas.Count; i++)
            {
                if (allNavigationDatas[i].type != ListenerData.EListenerType.OnClick)
                    continue;

                if (IsAccord(allNavigationDatas[i], key, index, sub))
                {
                    if (m_OnClick != null)
                    {
                        // A struct filled field by field; every field must be assigned before use,
                        // as C# requires for an unassigned local struct.
                        NavigationInfor interfaceContent;
                        interfaceContent.pageIndex = pageIndex;
                        interfaceContent.sourcePage = sourcePage;
                        interfaceContent.defocusSource = allNavigationDatas[i].defocusSource;
                        interfaceContent.hideSource = allNavigationDatas[i].hideSource;
                        interfaceContent.inoperative = allNavigationDatas[i].inoperative;
                        interfaceContent.nextPage = allNavigationDatas[i].nextPage;
                        interfaceContent.resetSourceIndex = allNavigationDatas[i].resetSourceIndex;
                        interfaceContent.instantly = allNavigationDatas[i].instantly;
                        interfaceContent.fadeMode = allNavigationDatas[i].fadeMode;
                        
                        m_OnClick(index, key, sub, interfaceContent);
                    }
                }
            }
        }

        /// <summary>
        /// A rule matches when every field it sets agrees: key None matches any key, index -1
        /// matches any cell, and for mouse keys the sub-index must be equal. E.g. a rule with
        /// Mouse1, index -1 and subIndex 2 matches a Mouse1 click with sub 2 on any cell, but not
        /// one with sub 0.
        /// </summary>
        private bool IsAccord(ListenerData navigation, EasyKeyCode key, int index, int subIndex)
        {
            if (navigation.key != EasyKeyCode.None && navigation.key != key)
                return false;
            if (navigation.index != -1 && navigation.index != index)
                return false;
            // Other keys ignore subIndex entirely.
            if (navigation.key == EasyKeyCode.Mouse0 || navigation.key == EasyKeyCode.Mouse1 || navigation.key == EasyKeyCode.Mouse2)
            {
                if (navigation.subIndex != subIndex)
                    return false;
            }
            return true;
        }


        private void OnChange(int index, EDirection direction, EChangeResult result)
        {
            for (int i = 0; i < allNavigationDatas.Count; i++)
            {
                if (allNavigationDatas[i].type != ListenerData.EListenerType.OnChange)
                    continue;

                if (IsAccord(allNavigationDatas[i], direction, index, result))
                {
                    if (m_OnChange != null)
                    {
                        NavigationInfor interfaceContent;
                        interfaceContent.pageIndex = pageIndex;
                        interfaceContent.sourcePage = sourcePage;
                        interfaceContent.defocusSource = allNavigationDatas[i].defocusSource;
                        interfaceContent.hideSource = allNavigationDatas[i].hideSource;
                        interfaceContent.inoperative = allNavigationDatas[i].inoperative;
                        interfaceContent.nextPage = allNavigationDatas[i].nextPage;
                        interfaceContent.resetSourceIndex = allNavigationDatas[i].resetSourceIndex;
                        interfaceContent.instantly = allNavigationDatas[i].instantly;
                        interfaceContent.fadeMode = allNavigationDatas[i].fadeMode;
                        m_OnChange(index, direction, result, interfaceContent);
                    }
                }
            }
        }

        /// <summary>
        /// Direction None, index -1 and changeResult None each act as wildcards. E.g. a rule with
        /// None, 3 and None matches any move reported with cell 3, which in CustomMenu is the index
        /// after the move.
        /// </summary>
        private bool IsAccord(ListenerData navigation, EDirection direction, int index, EChangeResult result)
        {
            if (navigation.direction != EDirection.None && navigation.direction != direction)
                return false;
            if (navigation.index != -1 && navigation.index != index)
                return false;
            if (navigation.changeResult != EChangeResult.None && navigation.changeResult != result)
                return false;
            return true;
        }
    }
}
