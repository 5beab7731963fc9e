/*
 * Base for menus whose cells follow one regular layout. It holds the settings such subclasses
 * read: whether cells are preset or spawned from a template cell, the main layout direction, wrap
 * behaviour on each axis, and the scroll duration. It only stores these values and adds no
 * behaviour to IMenu.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.UI.Menu
{
    public abstract class IMenuNeat : IMenu
    {
        [SerializeField]
        [HideInInspector]
        private ICell m_CellOriginal;

        [SerializeField]
        [HideInInspector]
        private EMenuMode m_MenuMode;
        [SerializeField]
        [HideInInspector]
        private ELayoutMode m_Direction = ELayoutMode.Horizontal;
        [SerializeField]
        [HideInInspector]
        private ECycleMode m_HorizontalCycle = ECycleMode.Always;
        [SerializeField]
        [HideInInspector]
        private ECycleMode m_VerticalCycle = ECycleMode.Always;
        
        /// <summary>
        /// The inspector limits this to 0.01–0.25 seconds; there is no setter, so code cannot
        /// change it.
        /// </summary>
        [SerializeField]
        [Range(0.01f, 0.25f)]
        [HideInInspector]
        private float m_ScrollDuration = 0.1f;

        public EMenuMode menuMode
        {
            get { return m_MenuMode;   }
            set { m_MenuMode = value; }
        }
        public ECycleMode horizontalCycle
        {
            get { return m_HorizontalCycle; }
            set { m_HorizontalCycle = value; }
        }
        public ECycleMode verticalCycle
        {
            get { return m_VerticalCycle; }
            set { m_VerticalCycle = value; }
        }
        public ELayoutMode operaDirection
        {
            get { return m_Direction; }
            set { m_Direction = value; }
        }
        public float scrollDuration { get { return m_ScrollDuration; } }

        /// <summary>
        /// One unless a subclass overrides it.
        /// </summary>
        public virtual int parallelCount
        {
            get { return 1; }
        }

        public ICell cellOriginal
        {
            get { return m_CellOriginal; }
            set { m_CellOriginal = value; }
        }
        
        public enum EMenuMode
        {
            Preset,
            Spawn
        }
        public enum ELayoutMode
        {
            Horizontal,
            Vertical
        }
    }
}
