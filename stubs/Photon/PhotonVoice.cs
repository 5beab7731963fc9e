// Stand-in for Photon Voice (classic, PUN integration) and its Opus codec enum: the flags and settings the
// project's scripts read. No sound is recorded or played; the host sets whether a player talks.
namespace POpusCodec.Enums
{
    public enum SamplingRate { Sampling08000 = 8000, Sampling12000 = 12000, Sampling16000 = 16000, Sampling24000 = 24000, Sampling48000 = 48000 }
}

namespace ExitGames.Demos.DemoPunVoice
{
    /// <summary>The push-to-talk demo script: the recorder it keys.</summary>
    public class PushToTalkScript : UnityEngine.MonoBehaviour
    {
        public PhotonVoiceRecorder rec;
    }
}

public class PhotonVoiceSettings : UnityEngine.MonoBehaviour
{
    public POpusCodec.Enums.SamplingRate SamplingRate = POpusCodec.Enums.SamplingRate.Sampling24000;
}

/// <summary>The local microphone of a player; IsTransmitting while the player talks (the host sets it).</summary>
public class PhotonVoiceRecorder : UnityEngine.MonoBehaviour
{
    public bool IsTransmitting { get; set; }
}

/// <summary>A remote player's voice; IsPlaying while that player's voice is heard (the host sets it).</summary>
public class PhotonVoiceSpeaker : UnityEngine.MonoBehaviour
{
    public bool IsPlaying { get; set; }
}
