/*
 * Navigates a custom menu whose neighbour relation comes from ILogistics.CheckNextOptionIndex
 * instead of a grid. ChangeOption follows neighbours in the given direction until it reaches an
 * operable cell, and it returns Exceeded if the index did not change. It returns Edge if the new
 * cell has no further neighbour in that direction, and Normal otherwise.
 */
using UnityEngine;

namespace UnityEngine.UI.Menu
{
    public class Layout_Custom : ILayout
    {
        public Layout_Custom(CustomMenu menu, ILogistics logistics)
            : base(logistics)
        {
            m_Menu = menu;
        }

        /// <summary>
        /// Layout to view.
        /// </summary>
        public override EChangeResult ChangeOption(ref int currIndex, bool restart, EDirection dir)
        {
           if (m_Logistics.seatTotalCount == 0)
                return EChangeResult.Normal;
            
            int originIndex = currIndex;
            int nextIndex = currIndex;

            // The 1000-hop cap ends the walk if the neighbours of inoperable cells form a loop
            // that never reaches an operable cell.
            for (int i = 0; i < 1000; i++)
            {
                nextIndex = m_Logistics.CheckNextOptionIndex(nextIndex, dir);
                if (m_Menu.IsCellOperable(nextIndex))
                {
                    currIndex = nextIndex;
                    break;
                }
                // currIndex still holds the start here, so the walk stops when a lookup returns to
                // the starting index, for example when the start has no neighbour in this
                // direction.
                if (nextIndex == currIndex)
                {
                    break;
                }
            }

            if (currIndex == originIndex)
            {
                return EChangeResult.Exceeded;
            }

            // A neighbour lookup that returns its own input means there is nothing further in this
            // direction, so the new cell is reported as Edge.
            if (m_Logistics.CheckNextOptionIndex(nextIndex, dir) == nextIndex)
            {
                return EChangeResult.Edge;
            }

            return EChangeResult.Normal;
        }

        #region Member variables.
        protected CustomMenu m_Menu;
        #endregion
    }
}
