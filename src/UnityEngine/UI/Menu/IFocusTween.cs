/*
 * Base for focus animations that follow a curve, with separate durations for gaining and losing
 * focus and with begin and finished UnityEvents that carry the status. Each duration is passed
 * through Mathematic.Max with 0.001 s and turned into a rate of 1 / duration, both in Initialize
 * and in the setters. Subclasses multiply that rate by frame time to advance a progress value
 * toward 1, so until Initialize or a setter runs, the rates are 0 and nothing moves.
 */
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.UI.Menu
{
    /// <summary>
    /// 焦点动画接口
    /// </summary>
    public abstract class IFocusTween : IFocus
    {
        [System.Serializable]
        public class FocusEvent : UnityEvent<EStatus>
        {
        }

        [SerializeField, HideInInspector]
        private AnimationCurve m_Curve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
        [SerializeField, HideInInspector]
        private bool m_IgnoreTimeScale = true;
        [HideInInspector, SerializeField]
        private float m_DurationFocus = 0.1f;
        [HideInInspector, SerializeField]
        private float m_DurationDefocus = 0.2f;
        [SerializeField, HideInInspector]
        protected FocusEvent m_OnBegin;
        [SerializeField, HideInInspector]
        protected FocusEvent m_OnFinished;

        protected float m_FactorFocus;
        protected float m_FactorDefocus;
        /// <summary>
        /// m_Status is the state the subclass is animating toward; m_IsExecute stays true from a
        /// status change until the subclass invokes the finished event for it.
        /// </summary>
        protected EStatus m_Status;
        protected bool m_IsExecute;

        /// <summary>
        /// 默认曲线
        /// </summary>
        public AnimationCurve curve
        {
            get { return m_Curve; }
            set { m_Curve = value; }
        }
        /// <summary>
        /// 计算时是否忽略时间比例
        /// </summary>
        public bool ignoreTimeScale
        {
            get { return m_IgnoreTimeScale; }
            set { m_IgnoreTimeScale = value; }
        }
        /// <summary>
        /// 获得焦点动画时长 (秒)
        /// </summary>
        public float durationFocus
        {
            get { return m_DurationFocus; }
            set
            {
                m_DurationFocus = value;
                m_DurationFocus = Mathematic.Max(m_DurationFocus, 0.001f);
                // A 0.1 s duration gives a focus rate of 10 per second, so a full 0-to-1 run takes
                // 0.1 s.
                m_FactorFocus = 1f / m_DurationFocus;
            }
        }
        /// <summary>
        /// 获得离开动画时长 (秒)
        /// </summary>
        public float durationDefocus
        {
            get { return m_DurationDefocus; }
            set
            {
                m_DurationDefocus = value;
                m_DurationDefocus = Mathematic.Max(m_DurationDefocus, 0.001f);
                m_FactorDefocus = 1f / m_DurationDefocus;
            }
        }

        /// <summary>
        /// Called through ICell.Initialize; the default 0.2 s defocus duration becomes a rate of 5
        /// per second.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            m_DurationFocus = Mathematic.Max(m_DurationFocus, 0.001f);
            m_DurationDefocus = Mathematic.Max(m_DurationDefocus, 0.001f);
            m_FactorFocus = 1f / m_DurationFocus;
            m_FactorDefocus = 1f / m_DurationDefocus;
        }

        public void AddOnBeginListener(UnityAction<EStatus> onBegin)
        {
            m_OnBegin.AddListener(onBegin);
        }
        public void AddOnFinishedListener(UnityAction<EStatus> onFinished)
        {
            m_OnFinished.AddListener(onFinished);
        }
        public void RemoveOnBeginListener(UnityAction<EStatus> onBegin)
        {
            m_OnBegin.RemoveListener(onBegin);
        }

        public void RemoveOnFinishedListener(UnityAction<EStatus> onFinished)
        {
            m_OnFinished.RemoveListener(onFinished);
        }
        public void RemoveAllOnBeginListener()
        {
            m_OnBegin.RemoveAllListeners();
        }
        public void RemoveAllOnFinishedListener()
        {
            m_OnFinished.RemoveAllListeners();
        }
    }
}
