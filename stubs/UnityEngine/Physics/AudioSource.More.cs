// Stand-in for the Unity engine: more of AudioSource (its volume, the one-argument PlayOneShot). No sound is
// made; the clip is recorded in Host.PlayedClips as the other PlayOneShot does.
namespace UnityEngine
{
    public partial class AudioSource
    {
        public float volume { get; set; } = 1f;

        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);
    }
}
