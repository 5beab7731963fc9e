/*
 * Fades a page by playing one of two animation clips on a target object, then reports the end back
 * to IFade. Awake finds or adds an Animation component on the target. It adds an
 * OnAnimationFinished event at the end of each clip that lacks one, and finds or adds a
 * PageAnimationListener beside the Animation. When a clip ends, Unity calls that listener, which
 * calls the OnFinished handed to Listen; that drains IFade's callbacks. Setting a clip makes the
 * next fade set up again, a new target sets up at once, and a missing clip ends the fade
 * immediately.
 */
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.UI.Menu
{
    [AddComponentMenu("UI/iMenu/Fade/Animation")]
    public class FadeAnimation : IFade
    {
        /// <summary>
        /// The method name Unity looks up on the target's components when the clip event fires; it
        /// must match PageAnimationListener.OnAnimationFinished.
        /// </summary>
        private const string ANIMATION_FINISHED_FUNCTION_NAME = "OnAnimationFinished";

        [SerializeField]
        [HideInInspector]
        private AnimationClip m_ClipFadeIn;
        [SerializeField]
        [HideInInspector]
        private AnimationClip m_ClipFadeOut;
        [HideInInspector]
        [SerializeField]
        private GameObject m_Target;

        private Animation m_AnimPlayer;
        private PageAnimationListener m_FadeListener;
        /// <summary>
        /// Set once setup has run, even when there is no target; the property setters clear it to
        /// force setup again.
        /// </summary>
        private bool m_Awaked;


        public AnimationClip clipFadeIn
        {
            get
            {
                return m_ClipFadeIn;
            }
            set
            {
                m_ClipFadeIn = value;
                // The next fade sets up again, so a clip set after Awake also gets its end event.
                m_Awaked = false;
            }
        }
        public AnimationClip clipFadeOut
        {
            get
            {
                return m_ClipFadeOut;
            }
            set
            {
                m_ClipFadeOut = value;
                // The next fade sets up again, so a clip set after Awake also gets its end event.
                m_Awaked = false;
            }
        }
        public GameObject target
        {
            get
            {
                return m_Target;
            }
            set
            {
                // Assigning the same target again keeps the current components and setup.
                if (value == m_Target)
                    return;

                // Removes the Animation and listener components found for the old target before
                // switching.
                if (m_AnimPlayer != null)
                    Destroy(m_AnimPlayer);
                if (m_FadeListener != null)
                    Destroy(m_FadeListener);
                // Destroy only takes effect at the end of the frame, so the old listener is dropped
                // here and Awake adds one to the new target.
                m_FadeListener = null;

                m_Target = value;
                m_Awaked = false;
                // Sets up for the new target right away rather than at the next fade.
                Awake();
            }
        }


        private void Awake()
        {
            if (m_Awaked)
                return;
            m_Awaked = true;
            if (m_Target == null)
                return;
            m_AnimPlayer = m_Target.GetComponent<Animation>();
            if (m_AnimPlayer == null)
                m_AnimPlayer = m_Target.AddComponent<Animation>();
            // Clips then play only through ExecuteFadeIn and ExecuteFadeOut, not when the
            // component starts.
            m_AnimPlayer.playAutomatically = false;

            
            // The IsContain check means repeated setup adds the end event to a clip only once,
            // even when the clip is shared or was set up before.
            if (m_ClipFadeIn != null && !IsContain(m_ClipFadeIn, ANIMATION_FINISHED_FUNCTION_NAME))
            {
                AnimationEvent animEvnet = new AnimationEvent();
                // Placing the event at the clip's length makes it fire at the end, e.g. at 0.5
                // seconds for a 0.5-second clip.
                animEvnet.time = m_ClipFadeIn.length;
                animEvnet.functionName = ANIMATION_FINISHED_FUNCTION_NAME;
                m_ClipFadeIn.AddEvent(animEvnet);
            }
            if (m_ClipFadeOut != null && !IsContain(m_ClipFadeOut, ANIMATION_FINISHED_FUNCTION_NAME))
            {
                AnimationEvent animEvnet = new AnimationEvent();
                animEvnet.time = m_ClipFadeOut.length;
                animEvnet.functionName = ANIMATION_FINISHED_FUNCTION_NAME;
                m_ClipFadeOut.AddEvent(animEvnet);
            }


            // The listener is kept across setups; it is null here only on first setup or after a
            // target change.
            if (m_FadeListener == null)
            { 
                m_FadeListener = m_AnimPlayer.GetComponent<PageAnimationListener>();
                if (m_FadeListener == null)
                    m_FadeListener = m_AnimPlayer.gameObject.AddComponent<PageAnimationListener>();
            }
        }
        
        /// <summary>
        /// 检测动画片段是否已经存在某个事件
        /// </summary>
        private bool IsContain(AnimationClip clip, string functionName)
        {
            // Returns true at the first event whose function name matches; a null or empty event
            // list gives false.
            if (clip.events != null)
            {
                for (int i = 0; i < clip.events.Length; i++)
                {
                    if (clip.events[i].functionName == functionName)
                        return true;
                }
            }
            return false;
        }

        protected override void ExecuteFadeIn()
        {
            Awake();
            // With no clip there is nothing to wait for, so the callbacks queued by FadeIn run
            // straight away.
            if (m_ClipFadeIn == null)
            {
                OnFinished();
                return;
            }
            m_AnimPlayer.clip = m_ClipFadeIn;
            // Registers the clip under its own name so Play can run it as the default clip.
            m_AnimPlayer.AddClip(m_ClipFadeIn, m_ClipFadeIn.name);
            // Rebinds the listener on every fade, replacing any earlier handler.
            m_FadeListener.Listen(OnFinished);
            m_AnimPlayer.Play();
        }

        protected override void ExecuteFadeOut()
        {
            Awake();
            if (m_ClipFadeOut == null)
            {
                OnFinished();
                return;
            }
            m_AnimPlayer.clip = m_ClipFadeOut;
            m_AnimPlayer.AddClip(m_ClipFadeOut, m_ClipFadeOut.name);
            m_FadeListener.Listen(OnFinished);
            m_AnimPlayer.Play();
        }

        /// <summary>
        /// Editor reset: the target defaults to this component's own object.
        /// </summary>
        private void Reset()
        {
            m_Target = gameObject;
        }
    }
}
