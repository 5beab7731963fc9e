// Stand-in for the Unity engine: AudioSettings. No audio device exists here: the DSP clock follows the host's
// unscaled time, so it advances with the frames the host runs.
namespace UnityEngine
{
    public static partial class AudioSettings
    {
        public static double dspTime => Time.unscaledTime;
    }
}
