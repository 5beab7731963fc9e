/*
 * Passes a scene name to LO_LoadingScreen.LoadScene via a public method.
 */
using UnityEngine;

public class LO_LoadScene : MonoBehaviour
{

    public void ChangeToScene(string sceneName)
    {
        LO_LoadingScreen.LoadScene(sceneName);
    }
}
