// Stand-in for the Unity engine: audio clips and the audio source. No sound is made; each sound a source plays
// is recorded in Host.PlayedClips.
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class AudioClip : Object { }

    public partial class AudioSource : Behaviour
    {
        static AudioSource() { Host.Resetting += () => Host.PlayedClips.Clear(); }

        public float pitch { get; set; } = 1f;

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip != null) Host.PlayedClips.Add(clip);
        }
    }

    public static partial class Host
    {
        /// <summary>Every clip an AudioSource played, in order.</summary>
        public static readonly List<AudioClip> PlayedClips = new List<AudioClip>();
    }
}
