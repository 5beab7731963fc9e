/*
 * Moves a cursor object after the transform it was last shown on: each frame it steps position,
 * rotation and local scale toward that target, with a step that grows with the remaining distance.
 * Show snaps a hidden cursor onto the target before activating it. Hide deactivates it only when
 * asked for the current target, so hiding an old target does not undo a later Show on a new one.
 */
using UnityEngine;

namespace UnityEngine.UI.Menu
{
    [AddComponentMenu("UI/iMenu/Cursor")]
    public class CursorTranslate : ICursor
    {
        private Transform m_MyTrans;
        [SerializeField, HideInInspector]
        private bool m_IgnoreTimeScale = true;
        /// <summary>
        /// Inspector range 1 to 100; it multiplies the per-frame step for position, rotation and
        /// scale alike.
        /// </summary>
        [SerializeField]
        [Range(1f, 100f)]
        [HideInInspector]
        private float m_Speed = 8f;

        /// <summary>
        /// 计算时是否忽略时间比例
        /// </summary>
        public bool ignoreTimeScale
        {
            get { return m_IgnoreTimeScale; }
            set { m_IgnoreTimeScale = value; }
        }

        public float speed
        {
            get { return m_Speed; }
            set { m_Speed = value; }
        }

        protected override void Instantiate()
        {
            base.Instantiate();
            m_MyTrans = this.transform;
        }
        protected override void Initialize()
        {
            base.Initialize();
            m_IsEnable = m_MyTrans.gameObject.activeSelf;
        }

        protected override void OnUpdate()
        {
            if (m_FocusTarget == null)
                return;
            if (m_MyTrans == null)
            {
                m_MyTrans = this.transform;
                m_IsEnable = m_MyTrans.gameObject.activeSelf;
            }
            float factor = (m_FocusTarget.position - m_MyTrans.position).magnitude;
            factor = Mathematic.Max(1f, factor);

            // The same step serves as units for position and scale and as degrees for rotation;
            // with speed 8, a target 20 units away and a 0.016 s frame, the cursor moves up to
            // 2.56 units.
            m_MyTrans.position = UnityEngine.Vector3.MoveTowards(
                m_MyTrans.position,
                m_FocusTarget.position,
                (m_IgnoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime) * m_Speed * factor);
            m_MyTrans.rotation = UnityEngine.Quaternion.RotateTowards(
                m_MyTrans.rotation,
                m_FocusTarget.rotation,
                (m_IgnoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime) * m_Speed * factor);
            m_MyTrans.localScale = UnityEngine.Vector3.MoveTowards(
                m_MyTrans.localScale,
                m_FocusTarget.localScale,
                (m_IgnoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime) * m_Speed * factor);
        }

        public override void Show(Transform target)
        {
            m_FocusTarget = target;
            if (m_FocusTarget == null)
                return;
            // Unity runs Awake only once the GameObject is first active, so Show on a cursor that
            // has never been active finds nothing cached and fetches the transform and active
            // state here.
            if (m_MyTrans == null)
            {
                m_MyTrans = this.transform;
                m_IsEnable = m_MyTrans.gameObject.activeSelf;
            }
            // Only a hidden cursor jumps to the target, and only in position; rotation and scale
            // still tween from their old values.
            if (m_IsEnable == false)
            {
                m_MyTrans.position = m_FocusTarget.position;
            }
            m_IsEnable = true;
            m_MyTrans.gameObject.SetActive(true);
        }
        public override void Hide(Transform target)
        {
            // A Hide for any transform other than the current target is ignored, and the target
            // itself stays set after hiding.
            if (m_FocusTarget != target)
                return;
            if (m_MyTrans == null)
            {
                m_MyTrans = this.transform;
                m_IsEnable = m_MyTrans.gameObject.activeSelf;
            }
            m_IsEnable = false;
            m_MyTrans.gameObject.SetActive(false);
        }
    }
}
