/*
 * Lazily resolves a shared T. It returns the cached instance or else searches the scene with
 * FindObjectOfType; if none is found it logs an error and creates a new GameObject carrying T. The
 * setter replaces the cache directly.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
                if (instance == null)
                {
                    Debug.LogError("Object is not axesbul");
                    GameObject g = new GameObject();
                    instance = g.AddComponent<T>();
                }
            }
            return instance;
        }
        set { instance = value; }
    }
    private static T instance;
}
