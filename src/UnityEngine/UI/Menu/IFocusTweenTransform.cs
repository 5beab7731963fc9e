/*
 * Moves a progress value toward a target, 1 for Focus and DisableFocus and 0 for Normal and
 * Disable, rising at the focus rate and falling at the defocus rate, and hands the curve value to
 * the subclass's Tween. A status change reverses from wherever progress stands, so an interrupted
 * focus backs out smoothly, unless refocus restarts focused states from 0. With
 * defocus-after-focusing set, reaching 1 chains into the unfocused state, and QuickSetStatus
 * ignores focused states.
 */
using UnityEngine;

namespace UnityEngine.UI.Menu
{
    /// <summary>
    /// 焦点移动动画接口
    /// </summary>
    public abstract class IFocusTweenTransform : IFocusTween
    {
        [SerializeField, HideInInspector]
        protected bool m_DefocusAfterFocusing;
        [HideInInspector, SerializeField]
        protected bool m_Refocus;

        private float m_Lerp;
        private float m_TargetValue;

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
            // While progress sits on its target, Tween is not called, so an idle element does no
            // work per frame.
            if (Mathematic.Approximate(m_Lerp, m_TargetValue))
            {
                // A status whose target is already reached, as after a quick set, finishes here.
                if (m_IsExecute)
                {
                    m_IsExecute = false;
                    m_OnFinished.Invoke(m_Status);
                }
                return;
            }
            //移动
            if (m_Lerp > m_TargetValue)
            {
                // At the default 0.2 s defocus duration the rate is 5 per second, so falling from
                // 0.6 to 0 takes 0.12 s.
                m_Lerp -= (ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime) * m_FactorDefocus;
                if (m_Lerp <= m_TargetValue)
                {
                    // Clamping keeps a long frame from overshooting the target.
                    m_Lerp = m_TargetValue;
#region event
                    if (m_DefocusAfterFocusing)
                    {
                        switch (m_Status)
                        {
                            case EStatus.Focus:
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
#endregion
                }
            }
            else
            {
                // At the default 0.1 s focus duration, rising from 0.4 to 1 takes 0.06 s.
                m_Lerp += (ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime) * m_FactorFocus;
                if (m_Lerp >= m_TargetValue)
                {
                    m_Lerp = m_TargetValue;
#region event
                    // Reaching 1 in a focused status chains to Normal or Disable with no begin
                    // event. m_IsExecute stays set, so the finished event fires only after the
                    // fall back to 0 and reports the unfocused status.
                    if (m_DefocusAfterFocusing)
                    {
                        switch (m_Status)
                        {
                            case EStatus.Focus:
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
                    #endregion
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
            switch (status)
            {
                case EStatus.Normal:
                    m_TargetValue = 0f;
                    break;
                case EStatus.Disable:
                    m_TargetValue = 0f;
                    break;
                case EStatus.Focus:
                    // This also runs when the status is unchanged, so a repeated Focus with
                    // refocus replays from 0, without begin or finished events.
                    if (refocus) m_Lerp = 0f;
                    m_TargetValue = 1f;
                    break;
                case EStatus.DisableFocus:
                    if (refocus) m_Lerp = 0f;
                    m_TargetValue = 1f;
                    break;
            }
        }

        /// <summary>
        /// 快速设置选项状态
        /// </summary>
        protected override void QuickSetStatus(EStatus status)
        {
            // In defocus-after-focusing mode a quick focused status is dropped, leaving the
            // element as it was.
            if (status == EStatus.Focus || status == EStatus.DisableFocus)
                if (m_DefocusAfterFocusing) return;
            SetStatus(status, true);
            // Progress jumps to the target. When the status changed, the begin event fires now and
            // the finished event fires on the next OnUpdate through the at-target branch.
            m_Lerp = m_TargetValue;
            Tween(curve.Evaluate(m_Lerp));
        }

        protected abstract void Tween(float lerp);
    }
}
