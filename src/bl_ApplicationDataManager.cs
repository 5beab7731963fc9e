/*
 * Static helpers for a frame-rate label and platform checks. IsDesktop covers only the Windows and
 * macOS players, and IsMobile covers only Android and iOS.
 */
using UnityEngine;

public static class bl_ApplicationDataManager
{
#region Public Properties
    public static string FrameRate
    {
        get
        {
            // The smoothed frame time is clamped to at least 1 ms: 0.0167 s gives 17 ms, and 1000
            // / 17 gives 58, shown as 58 (17ms).
            int ms = Mathf.Max(Mathf.RoundToInt(Time.smoothDeltaTime * 1000f), 1);
            return string.Format("{0} ({1}ms)", 1000 / ms, ms);
        }
    }

    public static bool IsDesktop
    {
        get
        {
            return (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXPlayer);
        }
    }
    public static bool IsMobile
    {
        get
        {
            return (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer);
        }
    }
#endregion
}
