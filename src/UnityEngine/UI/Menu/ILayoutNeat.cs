/*
 * Base for grid layouts that hand each navigation step to a cycle policy. Each protected step
 * method resolves the ICycle for the requested mode, stores it in m_Cycle and forwards currIndex
 * and restart to the matching method. Only one policy is cached, so when calls alternate between
 * the menu's horizontal and vertical modes and these differ, a new policy object is created at
 * each switch.
 */
using UnityEngine;

namespace UnityEngine.UI.Menu
{
    /// <summary>
    /// Neatly layout.
    /// </summary>
    public abstract class ILayoutNeat : ILayout
    {
        #region Constructor.
        public ILayoutNeat(IMenuNeat menu, ILogistics logistics)
            : base (logistics)
        {
            m_Menu = menu;
        }
        #endregion
        
        #region Cycle methodss
        /// <summary>
        /// This holds the policy used by the last step. It is null until the first step, and it is
        /// replaced whenever the requested mode differs.
        /// </summary>
        private ICycle m_Cycle;

        /// <summary>
        /// Ste with cycle cache for last time's cycle status.
        /// </summary>
        /// <param name="currIndex">Curr index.</param>
        /// <param name="restart">If set to <c>true</c> restart.</param>
        protected EChangeResult StepBack(ref int currIndex, bool restart, ECycleMode cycleMode)
        {
            m_Cycle = CheckCycle(cycleMode, m_Cycle);
            return m_Cycle.StepBack(ref currIndex, restart);
        }
        
        protected EChangeResult StepBackColumn(ref int currIndex, bool restart, ECycleMode cycleMode)
        {
            m_Cycle = CheckCycle(cycleMode, m_Cycle);
            return m_Cycle.StepBackColumn(ref currIndex, restart);
        }
        
        protected EChangeResult StepForward(ref int currIndex, bool restart, ECycleMode cycleMode)
        {
            m_Cycle = CheckCycle(cycleMode, m_Cycle);
            return m_Cycle.StepForward(ref currIndex, restart);
        }
        
        protected EChangeResult StepForwardColumn(ref int currIndex, bool restart, ECycleMode cycleMode)
        {
            m_Cycle = CheckCycle(cycleMode, m_Cycle);
            return m_Cycle.StepForwardColumn(ref currIndex, restart);
        }
        #endregion


        #region Member functions.

        /// <summary>
        /// The cached instance is reused only when its mode equals the requested one.
        /// </summary>
        private ICycle CheckCycle(ECycleMode cycleMode, ICycle cycle)
        {
            if (cycle == null || cycle.mode != cycleMode)
            {
                return GetCycle(cycleMode);
            }
            return cycle;
        }

        private ICycle GetCycle(ECycleMode cycleMode)
        {
            switch (cycleMode)
            {
                case ECycleMode.None:
                    return new Cycle_None(m_Menu, m_Logistics);

                case ECycleMode.Postpone:
                    return new Cycle_Postpone(m_Menu, m_Logistics);

                case ECycleMode.Always:
                    return new Cycle_Always(m_Menu, m_Logistics);
            }

            // Any mode not listed falls back to the no-cycle policy, so a policy is always
            // returned.
            return new Cycle_None(m_Menu, m_Logistics);
        }
        #endregion

        #region Member variables.
        protected IMenuNeat m_Menu;
        #endregion
    }
}
