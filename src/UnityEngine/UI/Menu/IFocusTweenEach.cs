/*
 * Replays a whole 0-to-1 tween on each SetStatus call and passes the curve value to the subclass's
 * Tween each frame. Focus and DisableFocus run at the focus rate, Normal and Disable at the
 * defocus rate. With defocus-after-focusing set, a finished focused state chains into its
 * unfocused partner, so Focus plays once and then Normal plays.
 */
using UnityEngine;

namespace UnityEngine.UI.Menu
{
    /// <summary>
    /// 焦点动画接口
    /// </summary>
    public abstract class IFocusTweenEach : IFocusTween
    {
        [SerializeField, HideInInspector]
        protected bool m_DefocusAfterFocusing;
        [HideInInspector, SerializeField]
        protected bool m_Refocus;

        private float m_Factor;
        private float m_Lerp;

        public bool defocusAfterFocusing
        {
            get { return m_DefocusAfterFocusing; }
            set { m_DefocusAfterFocusing = value; }
        }

        public bool refocus
        {
            get { return m_Refocus; }
            set { m_Refocus = value; }
        }
        public override void OnUpdate()
        {
            base.OnUpdate();
            if (Mathematic.Approximate(m_Lerp, 1f))
                return;
            // With the 0.1 s focus duration at 60 frames per second, each frame adds about 0.167,
            // reaching 1 on the sixth frame.
            m_Lerp += (ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime) * m_Factor;

            if (m_Lerp >= 1f)
            {
                m_Lerp = 1f;
                if (m_DefocusAfterFocusing)
                {
                    switch (m_Status)
                    {
                        case EStatus.Focus:
                            // The chained status comes without a begin event and restarts progress
                            // at 0. No finished event is raised for Focus, and the one raised when
                            // the chain ends reports Normal or Disable.
                            SetStatus(EStatus.Normal, false);
                            break;
                        case EStatus.DisableFocus:
                            SetStatus(EStatus.Disable, false);
                            break;
                        default:
                            if (m_IsExecute)
                            {
                                m_IsExecute = false;
                                m_OnFinished.Invoke(m_Status);
                            }
                            break;
                    }
                }
                else
                {
                    if (m_IsExecute)
                    {
                        m_IsExecute = false;
                        m_OnFinished.Invoke(m_Status);
                    }
                }
            }

            Tween(curve.Evaluate(m_Lerp));
        }
        protected override void SetStatus(EStatus status, bool isBegin)
        {
            if (m_Status != status)
            {
                m_IsExecute = true;
                m_Status = status;
                if (isBegin) m_OnBegin.Invoke(m_Status);
            }
            // Progress resets even when the status is unchanged, so repeating a status replays the
            // tween without a begin event.
            m_Lerp = 0f;
            switch (status)
            {
                case EStatus.Normal:
                    m_Factor = m_FactorDefocus;
                    break;
                case EStatus.Focus:
                    m_Factor = m_FactorFocus;
                    break;
                case EStatus.Disable:
                    m_Factor = m_FactorDefocus;
                    break;
                case EStatus.DisableFocus:
                    m_Factor = m_FactorFocus;
                    break;
            }
        }

        /// <summary>
        /// 快速设置选项状态
        /// </summary>
        protected override void QuickSetStatus(EStatus status)
        {
            m_Status = status;
            // The jump sets no rate and raises neither the begin nor the finished event.
            m_Lerp = 1f;
            Tween(curve.Evaluate(m_Lerp));
        }

        protected abstract void Tween(float lerp);
    }
}
