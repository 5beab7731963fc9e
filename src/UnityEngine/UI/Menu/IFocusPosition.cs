using UnityEngine;

namespace UnityEngine.UI.Menu
{
    /// <summary>
    /// A focus effect that remembers a rest position; told when the layout moves its cell.
    /// </summary>
    public interface IFocusPosition
    {
        void ResetPosition();
    }
}
