using UnityEngine;

namespace UnityEngine.UI.Menu
{
    /// <summary>
    /// 動畫接口
    /// </summary> 
    public abstract class IFocus : MonoBehaviour
    {
        /// <summary>
        /// 焦点状态
        /// </summary>
        public enum EStatus
        {
            Normal,         // 正常
            Focus,          // 获得焦点
            Disable,        // 失力
            DisableFocus    //失力焦点
        }

        /// <summary>
        /// 在Cell创建时初始化
        /// </summary>
        public virtual void Instantiate() { }

        /// <summary>
        /// 在Cell启动时初始化
        /// </summary>
        public virtual void Initialize() { }

        /// <summary>
        /// Cell更新
        /// </summary>
        public virtual void OnUpdate() { }

        /// <summary>
        /// 设置选项状态
        /// </summary>
        public void SetStatus(bool enable, bool isFocus)
        {
            // The public overload always passes isBegin true, so a status change requested from
            // outside raises the begin event.
            SetStatus(GetStaatus(enable, isFocus), true);
        }

        private EStatus GetStaatus(bool enable, bool isFocus)
        {
            // Maps the two flags to one of four states; a disabled item can still hold focus,
            // giving DisableFocus.
            return enable ? (isFocus ? EStatus.Focus : EStatus.Normal) :
                (isFocus ? EStatus.DisableFocus : EStatus.Disable);
        }
        /// <summary>
        /// 快速设置选项状态
        /// </summary>
        public void QuickSetStatus(bool enable, bool isFocus)
        {
            QuickSetStatus(GetStaatus(enable, isFocus));
        }
        /// <summary>
        /// 设置选项状态
        /// </summary>
        protected virtual void SetStatus(EStatus status, bool isBegin) { }
        /// <summary>
        /// 快速设置选项状态
        /// </summary>
        protected virtual void QuickSetStatus(EStatus status)
        {
            // By default a quick set is the same as a normal set; subclasses override it to jump
            // straight to the end pose.
            SetStatus(status, true);
        }
        /// <summary>
        /// Unity calls Reset in the editor when the component is added or reset, which restores
        /// subclass defaults.
        /// </summary>
        private void Reset()
        {
            ResetValue();
        }
        /// <summary>
        /// 重置值
        /// </summary>
        protected virtual void ResetValue() { }

        /// <summary>
        /// 恢复状态
        /// </summary> 
        public abstract void Recover();
    }
}
