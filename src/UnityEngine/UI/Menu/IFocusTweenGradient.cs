/*
 * A focus tween whose replay is started by the focus distance instead of the status. SetStatus
 * only records the status and picks the focus or defocus rate, and the 0-to-1 progress restarts
 * when ICell.SetFocusDistance reaches this component through IFocusDistance. Each frame the curve
 * value goes to the subclass's Tween; the gradient type is only stored here, for subclasses.
 */
using UnityEngine;

namespace UnityEngine.UI.Menu
{
    /// <summary>
    /// 焦点渐变动画接口
    /// </summary>
    public abstract class IFocusTweenGradient : IFocusTween, IFocusDistance
    {
        public enum EGradientType
        {
            /// <summary>
            /// 逐降
            /// </summary>
            Decreasingly,
            /// <summary>
            /// 递降
            /// </summary>
            Descending
        }

        [SerializeField, HideInInspector]
        protected EGradientType m_GradientType;

        private float m_Factor;
        private float m_Lerp;

        public EGradientType gradientType
        {
            get { return m_GradientType; }
            set { m_GradientType = value; }
        }

        public override void OnUpdate()
        {
            base.OnUpdate();
            if (Mathematic.Approximate(m_Lerp, 1f))
            {
                // A status changed while the gradient rests, as after a quick set, finishes here.
                if (m_IsExecute)
                {
                    m_IsExecute = false;
                    m_OnFinished.Invoke(m_Status);
                }
                return;
            }
            // At the 0.2 s defocus duration the rate is 5 per second, so a restarted Normal tween
            // reaches 1 after 0.2 s.
            m_Lerp += (ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime) * m_Factor;

            if (m_Lerp >= 1f)
            {
                // The finished event fires in the frame progress crosses 1, and that frame still
                // draws the curve's end value.
                if (m_IsExecute)
                {
                    m_IsExecute = false;
                    m_OnFinished.Invoke(m_Status);
                }
                m_Lerp = 1f;
            }

            Tween(curve.Evaluate(m_Lerp));
        }
        #region IFocusDistance接口
        void IFocusDistance.SetFocusDistance(int distance)
        {
            HandleFocusDistance(distance);
        }
        /// <summary>
        /// Subclasses override this to use the distance; the base ignores it and only restarts
        /// progress.
        /// </summary>
        protected virtual void HandleFocusDistance(int distance)
        {
            m_Lerp = 0f;
        }
        #endregion

        protected override void SetStatus(EStatus status, bool isBegin)
        {
            // Progress is left as is, so a change mid-tween just switches the rate for the rest of
            // the run.
            if (m_Status != status)
            {
                m_IsExecute = true;
                m_Status = status;
                if (isBegin) m_OnBegin.Invoke(m_Status);
            }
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
            // Stores the status and marks the tween as finished; the subclasses apply the end pose.
            SetStatus(status, true);
            // Because it is called with isBegin true, a changed status raises the begin event at
            // once.
            m_Lerp = 1f;
        }

        protected abstract void Tween(float lerp);
    }
}
