namespace UnityEngine.UI.Menu
{
    /// <summary>
    /// Abstract of menu layout. (Choose currIndex)
    /// </summary>
    public abstract class ILayout
    {
        /// <summary>
        /// Layout to view.
        /// </summary>
        /// <param name="currIndex">Current index.</param>
        /// <param name="restart">True means from first; false means from last; just in Cycle menu</param>
        /// <param name="dir">Direction.</param>
        public abstract EChangeResult ChangeOption(ref int currIndex, bool restart, EDirection dir);

        #region Constructor
        /// <summary>
        /// The logistics object supplies seatTotalCount and is shared with the cycle strategies.
        /// </summary>
        public ILayout(ILogistics logistics)
        {
            m_Logistics = logistics;
        }
        #endregion

        #region Service for complex layout.
        /// <summary>
        /// Hooks with no effect here; layouts override them to set up or cache values.
        /// </summary>
        public virtual void Instantiate()
        { }

        public virtual void Initialize()
        { }

        /// <summary>
        /// Caches derived from the seat count must be rebuilt through this after that count
        /// changes.
        /// </summary>
        public virtual void ResetQuickValue()
        { }
        #endregion

        #region Member variables.
        protected ILogistics m_Logistics;
        #endregion
    }
}
