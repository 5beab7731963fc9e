/*
 * Serialized description of one navigation rule: which click or option change it matches, and what
 * happens when it does. PageData matches the first group of fields against events and copies the
 * second group into a NavigationInfor.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.UI.Menu
{
    [Serializable]
    public class ListenerData
    {
        public EListenerType type;
        public EasyKeyCode key;
        /// <summary>
        /// Compared only for mouse-button keys.
        /// </summary>
        public int subIndex;
        public EDirection direction;
        public EChangeResult changeResult;
        /// <summary>
        /// -1 matches any cell index.
        /// </summary>
        public int index;

        public EFadeMode fadeMode;
        public IPage nextPage;
        public bool defocusSource;
        public bool hideSource;
        public bool inoperative;
        public bool resetSourceIndex;
        public bool instantly;

        public bool isExtended;
        public enum EListenerType
        {
            OnClick,
            OnChange
        }
    }
}
