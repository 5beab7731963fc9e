using UnityEngine;

namespace UnityEngine.UI.Menu
{
    /// <summary>
    /// Result of a focus move: Normal moved; Edge moved onto the last option that way; Cycle
    /// wrapped round; Exceeded could not move. None is only a wildcard in ListenerData.
    /// </summary>
    public enum EChangeResult
    {
        Normal,
        Edge,
        Cycle,
        Exceeded,
        None,
    }
}
