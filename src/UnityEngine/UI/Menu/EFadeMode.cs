using UnityEngine;

namespace UnityEngine.UI.Menu
{
    /// <summary>
    /// Order of a page exchange: the source fades out before the next fades in, the other way
    /// round, or both at once.
    /// </summary>
    public enum EFadeMode
    {
        FadeOutFadeIn,
        FadeInFadeOut,
        Simultaneously,
    }
}
