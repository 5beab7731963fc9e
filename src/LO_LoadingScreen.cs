using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LO_LoadingScreen : MonoBehaviour
{
    // The loading style to show: the name of a prefab under Resources/Loading Screens (LO_SelectStyle sets it).
    public static string prefabName = "Standard";

    [Header("OBJECTS")]
    public Slider progressBar;

    private AsyncOperation loadingProcess;

    /// <summary>
    /// Shows the chosen loading style, loads sceneName asynchronously and drives the style's slider with the
    /// progress; the style goes away once the new scene has loaded.
    /// </summary>
    public static void LoadScene(string sceneName)
    {
        GameObject style = Resources.Load<GameObject>("Loading Screens/" + prefabName);
        if (style == null)
        {
            Debug.LogError("Loading style not found: " + prefabName);
            SceneManager.LoadScene(sceneName);
            return;
        }
        LO_LoadingScreen screen = Instantiate(style).GetComponent<LO_LoadingScreen>();
        DontDestroyOnLoad(screen.gameObject);
        screen.loadingProcess = SceneManager.LoadSceneAsync(sceneName);
    }

    void Update()
    {
        if (loadingProcess == null)
            return;
        progressBar.value = loadingProcess.progress;
        if (loadingProcess.isDone)
            Destroy(gameObject);
    }
}
