using UnityEngine;

namespace UnityEngine.UI.Menu
{
    /// <summary>
    /// A focus effect graded by how many steps its cell is from the focused one.
    /// </summary>
    public interface IFocusDistance
    {
        void SetFocusDistance(int distance);
    }
}
