// Stand-in for the Unity engine: the legacy Animation component with its clips and clip events. Nothing is
// animated; a playing clip's time runs with the frames and the clip's events are sent to the object's
// scripts when that time passes them.
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    public partial class AnimationClip : Object
    {
        private readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();

        // Unity takes the length from the clip's curves; here the host sets it.
        public float length { get; set; }
        public AnimationEvent[] events { get { return m_Events.ToArray(); } }
        public void AddEvent(AnimationEvent evt) { m_Events.Add(evt); }
    }

    // A MonoBehaviour here (a Behaviour in Unity) so that the frames reach its Update.
    public partial class Animation : MonoBehaviour
    {
        private readonly Dictionary<string, AnimationClip> m_Clips = new Dictionary<string, AnimationClip>();
        private AnimationClip m_Playing;
        private float m_Time;

        public bool playAutomatically { get; set; } = true;
        public AnimationClip clip { get; set; }
        public bool isPlaying { get { return m_Playing != null; } }

        public void AddClip(AnimationClip clip, string newName) { m_Clips[newName] = clip; }

        // Plays the default clip from its start.
        public bool Play()
        {
            m_Playing = clip;
            m_Time = 0f;
            return clip != null;
        }

        private void Start()
        {
            if (playAutomatically && clip != null) Play();
        }

        // Events whose time falls in this frame's step are sent; the clip stops at its end.
        private void Update()
        {
            if (m_Playing == null) return;
            AnimationClip playing = m_Playing;
            float from = m_Time;
            m_Time += Time.deltaTime;
            if (m_Time >= playing.length) m_Playing = null;
            foreach (AnimationEvent e in playing.events)
                if ((e.time > from || e.time == 0f && from == 0f) && e.time <= m_Time)
                    SendMessage(e.functionName);
        }
    }
}
