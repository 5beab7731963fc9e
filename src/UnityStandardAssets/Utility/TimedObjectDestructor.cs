using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class TimedObjectDestructor : MonoBehaviour
    {
        [SerializeField] private bool m_DetachChildren = false;     // Whether the children should be detached before destruction
        [SerializeField] private float m_TimeOut = 1.0f;            // The time to wait before destroying the object


        // Use this for initialization
        private void Awake()
        {
            // destroy the object after a certain time
            Invoke("DestroyNow", m_TimeOut);
        }


        /// <summary>
        /// Invoke finds this method by name, so renaming it silently stops the destruction.
        /// </summary>
        private void DestroyNow()
        {
            // if the object has any children, detach them
            if (m_DetachChildren)
            {
                // Detached children become root objects and survive the destruction.
                transform.DetachChildren();
            }
            DestroyObject(gameObject);
        }
    }
}
