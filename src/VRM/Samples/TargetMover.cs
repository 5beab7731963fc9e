/*
 * Moves the object each frame along a circle of radius m_radius in its parent's XZ plane, while
 * its height bobs around m_y by up to m_height at a third of the circling rate.
 */
using System.Collections;
using UnityEngine;

namespace VRM.Samples
{
    public class TargetMover : MonoBehaviour
    {
        [SerializeField] float m_radius = 5.0f;
        [SerializeField] float m_angluarVelocity = 40.0f;
        [SerializeField] float m_y = 1.5f;
        [SerializeField] float m_height = 3.0f;

        public IEnumerator Start()
        {
            var angle = 0.0f;
            while (true)
            {
                // Degrees per second times frame time, converted to radians for Cos and Sin.
                angle += m_angluarVelocity * Time.deltaTime * Mathf.Deg2Rad;
                var x = Mathf.Cos(angle) * m_radius;
                var z = Mathf.Sin(angle) * m_radius;
                var y = m_y + m_height * Mathf.Cos(angle / 3);
                transform.localPosition = new Vector3(x, y, z);
                yield return null;
            }
        }
    }
}
