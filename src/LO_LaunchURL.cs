/*
 * Opens a given URL through Application.OpenURL, callable from UI events.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LO_LaunchURL : MonoBehaviour
{
    public void urlLinkOrWeb(string URL)
    {
        Application.OpenURL(URL);
    }

}
