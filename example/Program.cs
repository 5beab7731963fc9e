// The host's part: lays the game's first scene as the engine would, runs frames until "menu2" has loaded and
// prints the log and the scene. Art is a blank placeholder.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Main runs the game without a window: it registers the scenes and the "menu2" layout, lays the
/// first scene and runs frames until "menu2" has loaded; then it registers and logs in through the
/// Login screen.
/// </summary>
static class Program
{
    /// <summary>
    /// The same name must reach both RegisterPrefabs and LayFirstScene, because the prefab is
    /// stored under "Loading Screens/" plus this name.
    /// </summary>
    const string Style = "Standard";

    /// <summary>Arguments: the username and password the player types in "menu2" (default: player, secret1).</summary>
    static int Main(string[] args)
    {
        // With no arguments the run uses player and secret1; a single argument replaces only the
        // username.
        string user = args.Length > 0 ? args[0] : "player", password = args.Length > 1 ? args[1] : "secret1";
        Host.Reset();
        Host.Scenes.AddRange(new[] { "inicio", "menu2", "lobby" });
        // The Login that Lay returns is not kept here; it is found again by type once the scene
        // has loaded.
        Host.SceneLayouts["menu2"] = () => Menu2.Lay();
        Boot.RegisterPrefabs(Style);
        Boot.LayFirstScene(Style);
        // The scene name alone is not enough, because the loading screen stays until
        // LO_LoadingScreen.Update sees the load done and destroys it.
        bool loaded = Host.RunUntil(() => SceneManager.GetActiveScene().name == "menu2" && UnityEngine.Object.FindObjectOfType<LO_LoadingScreen>() == null);
        var login = UnityEngine.Object.FindObjectOfType<Login>();
        if (loaded)
        {
            Menu2.Register(login, user, password);
            Host.RunUntil(() => !login.VentanaCargando.activeSelf);
            Menu2.LogIn(login, user, password);
            Host.RunUntil(() => !login.VentanaCargando.activeSelf);
            Host.Frames(10);
        }
        foreach (var line in Host.Log) Console.WriteLine(line);
        Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
        // The log and the scene are printed even when loading failed; in that case login is not
        // read.
        if (!loaded) return 1;
        Console.WriteLine("window: " + Menu2.Showing(login));
        Console.WriteLine("nickname: " + Host.Get<Text>(login, "ReflejarNickname").text);
        // The exit code is 0 only when the logged-in window is showing at the end.
        return login.VentanaLogeado.activeSelf ? 0 : 1;
    }
}

/// <summary>The first scene and the prefabs it uses.</summary>
public static class Boot
{
    public static GameObject LoaderManager;

    public static void RegisterPrefabs(string style)
    {
        LoaderManager = Host.MakePrefab(() => new GameObject("Looader Manager", typeof(LO_SelectStyle), typeof(LO_LoadScene), typeof(DontDestroy)));
        Host.RegisterResource("Loading Screens/" + style, Host.MakePrefab(() =>
        {
            var screen = new GameObject(style, typeof(RectTransform), typeof(Canvas));
            var slider = new GameObject("Slider", typeof(RectTransform)).AddComponent<Slider>();
            slider.transform.SetParent(screen.transform);
            var radial = new GameObject("Radial", typeof(RectTransform)).AddComponent<LO_RadialSlider>();
            radial.transform.SetParent(screen.transform);
            radial.baseSlider = slider;
            radial.sliderImage = radial.gameObject.AddComponent<Image>();
            // The screen's progressBar is the same slider the radial one follows, so load progress
            // drives both.
            screen.AddComponent<LO_LoadingScreen>().progressBar = slider;
            return screen;
        }));
    }

    public static void LayFirstScene(string style)
    {
        Host.Lay(() =>
        {
            // AutomataUi and Iniciador get the same LoaderManager prefab, the first as "Crearsa"
            // and the second through its LO_SelectStyle and LO_LoadScene components.
            Host.Set(new GameObject("AutomataUi").AddComponent<AutomataUi>(), "Crearsa", LoaderManager);
            new GameObject("Resolucion").AddComponent<Resolucion>();
            var iniciador = new GameObject("Iniciador").AddComponent<Iniciador>();
            Host.Set(iniciador, "TextoEstilo", style);
            Host.Set(iniciador, "PadreEstilo", LoaderManager.GetComponent<LO_SelectStyle>());
            Host.Set(iniciador, "Padre", LoaderManager.GetComponent<LO_LoadScene>());
        });
    }
}
