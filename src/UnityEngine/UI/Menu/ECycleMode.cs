using UnityEngine;

namespace UnityEngine.UI.Menu
{
    /// <summary>
    /// What a move past the edge does: None stops, Postpone wraps only on a fresh press, Always
    /// wraps.
    /// </summary>
    public enum ECycleMode
    {
        None,
        Postpone,
        Always,
    }
}
