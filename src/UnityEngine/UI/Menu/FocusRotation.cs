/*
 * Turns a Transform between two Euler-angle rotations as the tween advances. Initialize and
 * Recover return it to the normal rotation.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UnityEngine.UI.Menu
{
    /// <summary>
    /// Tween to change the rotation of the element when it is in focus.
    /// </summary>
    [AddComponentMenu("UI/iMenu/Focus/Rotation")]
    public class FocusRotation : IFocusTweenTransform
    {
        [SerializeField]
        [HideInInspector]
        private Transform m_Target;
        [SerializeField]
        private Vector3 m_Normal = Vector3.zero;
        [SerializeField]
        private Vector3 m_Focus = Vector3.zero;

        public Transform target
        {
            get { return m_Target; }
            set { m_Target = value; }
        }

        public Vector3 normal
        {
            get { return m_Normal; }
            set { m_Normal = value; }
        }

        public Vector3 focus
        {
            get { return m_Focus; }
            set { m_Focus = value; }
        }

        public override void Initialize()
        {
            base.Initialize();

            if (m_Target == null) return;

            m_Target.localRotation = Quaternion.Euler(m_Normal);
        }

        public override void Recover()
        {
            if (m_Target != null)
            {
                m_Target.localRotation = Quaternion.Euler(m_Normal);
            }
        }

        protected override void Tween(float lerp)
        {
            if (m_Target == null) return;

            // The Euler vectors are blended before conversion to a rotation, so the turn follows
            // the stored angle numbers rather than the shortest path between the two rotations.
            // Normal z 0 and focus z 350 sweep the long way round.
            m_Target.localRotation = Quaternion.Euler(Mathematic.Lerp(m_Normal, m_Focus, lerp));
        }

        protected override void ResetValue()
        {
            if (m_Target == null)
            {
                m_Target = GetComponent<Transform>();
            }

            if (m_Target == null) return;

            // eulerAngles reports the current rotation in the 0 to 360 range. Copying it into
            // m_Focus means the effect shows no change until the focus angles are edited.
            m_Normal = m_Target.localRotation.eulerAngles;
            m_Focus = m_Normal;
        }
    }
}
