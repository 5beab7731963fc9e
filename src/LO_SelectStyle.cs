/*
 * Stores a prefab name in the static LO_LoadingScreen.prefabName field.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LO_SelectStyle : MonoBehaviour
{

    public void SetStyle(string prefabToLoad)
    {
        LO_LoadingScreen.prefabName = prefabToLoad;
    }
}
