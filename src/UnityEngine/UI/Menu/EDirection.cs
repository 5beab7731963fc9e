using UnityEngine;

namespace UnityEngine.UI.Menu
{
    /// <summary>
    /// Direction of a focus move. Up to Right are 0..3 (SoundPlay indexes its clips with them);
    /// None is a wildcard in ListenerData.
    /// </summary>
    public enum EDirection
    {
        Up,
        Down,
        Left,
        Right,
        None,
    }
}
