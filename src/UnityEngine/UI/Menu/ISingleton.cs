/*
 * Gives a MonoBehaviour type one shared instance: the cached one, else the first found in the
 * scene, else a new GameObject named after the type carrying the component.
 */
using UnityEngine;

namespace UnityEngine.UI.Menu
{
    public abstract class ISingleton<T> : MonoBehaviour where T : MonoBehaviour  
    {
        private static T m_Instance;

        protected ISingleton() { }

        static private T GetInstance()
        {
            if (m_Instance != null)
                return m_Instance;

            m_Instance = FindInstance();
            if (m_Instance != null)
                return m_Instance;

            m_Instance = CreateInstance();

            return m_Instance;
        }
        static private T FindInstance()
        {
            T[] tMgrs = GameObject.FindObjectsOfType<T>();
            if (tMgrs.Length == 0)
                return null;

            // Keeps element 0 and destroys the other components of type T from index 1 onward.
            for (int i = 1, imax = tMgrs.Length; i < imax; ++i)
                GameObject.Destroy(tMgrs[i]);

            return tMgrs[0];
        }
        static private T CreateInstance()
        {
            GameObject go = new GameObject();
            go.name = typeof(T).ToString();

            return go.AddComponent<T>();
        }

        /// <summary>
        /// Only looks up or creates an instance when nothing is cached yet.
        /// </summary>
        static public void MakeSureInstance()
        {
            if (m_Instance == null)
                GetInstance();
        }

    }

}
