// Stand-in for the Unity engine: Time, Debug, Application, PlayerPrefs, Resources, Screen, QualitySettings,
// SystemInfo and the scene manager. Values come from the host (Host) and are kept for the scripts to read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17 }
    public enum SystemLanguage { Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown }

    public static partial class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        /// <summary>
        /// Same as deltaTime in this stub; Unity's smoothDeltaTime is smoothed over recent frames.
        /// </summary>
        public static float smoothDeltaTime => deltaTime;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        /// <summary>
        /// Moves only when Advance runs, by each frame's unscaled step; Unity's
        /// realtimeSinceStartup reads the real clock and also changes within a frame.
        /// </summary>
        public static float realtimeSinceStartup => unscaledTime;
        public static float timeSinceLevelLoad => time - s_levelLoad;
        static float s_levelLoad;

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt; unscaledTime += dt;
            deltaTime = dt * timeScale; time += deltaTime;
        }
        internal static void LevelLoaded() => s_levelLoad = time;
        internal static void Reset() { time = deltaTime = unscaledTime = unscaledDeltaTime = s_levelLoad = 0; frameCount = 0; timeScale = 1; }
    }

    public static partial class Debug
    {
        public static bool isDebugBuild => true;
        public static void Log(object message) => Host.Write(Str(message));
        public static void Log(object message, Object context) => Log(message);
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogWarning(object message) => Host.Write("Warning: " + Str(message));
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogWarningFormat(string format, params object[] args) => LogWarning(string.Format(format, args));
        public static void LogError(object message) => Host.Write("Error: " + Str(message));
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));
        public static void LogException(Exception e) => Host.Write("Exception: " + e);
        public static void Assert(bool condition, object message = null) { if (!condition) LogError("Assertion failed: " + Str(message)); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color = default, float duration = 0) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default, float duration = 0) { }
        static string Str(object o) => o?.ToString() ?? "Null";
    }

    public static partial class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static string version { get; set; } = "1.0";
        public static string unityVersion => "2019.4.0f1";
        public static string identifier { get; set; } = "com.game";
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static int targetFrameRate { get; set; } = -1;
        public static string persistentDataPath => Host.PersistentDataPath;
        /// <summary>
        /// Unlike Unity, where dataPath is the game's own data folder, this is a Data folder under
        /// persistentDataPath, created when read.
        /// </summary>
        public static string dataPath => Directory.CreateDirectory(Path.Combine(Host.PersistentDataPath, "Data")).FullName;
        /// <summary>
        /// No browser opens, unlike Unity; the address is only added to Host.OpenedUrls and logged.
        /// </summary>
        public static void OpenURL(string url) { Host.OpenedUrls.Add(url); Debug.Log("OpenURL " + url); }
        public static void Quit() => Host.Quit();
        public static string loadedLevelName => SceneManagement.SceneManager.GetActiveScene().name;
        public static int loadedLevel => SceneManagement.SceneManager.GetActiveScene().buildIndex;
        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
        public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(index);
        public static AsyncOperation LoadLevelAsync(string name) => SceneManagement.SceneManager.LoadSceneAsync(name);
    }

    public static partial class PlayerPrefs
    {
        static Dictionary<string, JsonElement> s_values;
        static string FilePath => Path.Combine(Host.PersistentDataPath, "PlayerPrefs.json");
        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (s_values == null)
                    s_values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)) : new Dictionary<string, JsonElement>();
                return s_values;
            }
        }
        internal static void Unload() => s_values = null;
        /// <summary>
        /// Every Set rewrites the whole file at once, while Unity keeps changes in memory until
        /// Save or quitting.
        /// </summary>
        static void Set(string key, object value) { Values[key] = JsonSerializer.SerializeToElement(value); Save(); }
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static string GetString(string key, string defaultValue = "") =>
            Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
        public static int GetInt(string key, int defaultValue = 0) =>
            Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out var i) ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) =>
            Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? v.GetSingle() : defaultValue;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
        public static void Save() { if (s_values != null) File.WriteAllText(FilePath, JsonSerializer.Serialize(s_values)); }
    }

    public static partial class Resources
    {
        public static Object Load(string path) => Host.Resources.TryGetValue(path, out var o) ? o : null;
        public static Object Load(string path, Type type) => Load(path) is Object o && type.IsInstanceOfType(o) ? o : null;
        public static T Load<T>(string path) where T : Object => Load(path) as T;
        public static Object[] LoadAll(string path, Type type) =>
            Host.Resources.Where(p => (p.Key == path || p.Key.StartsWith(path + "/")) && type.IsInstanceOfType(p.Value)).Select(p => p.Value).ToArray();
        public static T[] LoadAll<T>(string path) where T : Object => LoadAll(path, typeof(T)).Cast<T>().ToArray();
    }

    public static partial class Screen
    {
        public static int width { get; internal set; } = 1024;
        public static int height { get; internal set; } = 600;
        public static bool fullScreen { get; set; }
        /// <summary>
        /// The new size shows at once; in Unity the switch happens when the current frame ends.
        /// </summary>
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
    }

    public static partial class QualitySettings
    {
        public static float lodBias { get; set; } = 1f;
    }

    public static partial class SystemInfo
    {
        public static int processorCount => Environment.ProcessorCount;
        public static string operatingSystem { get; set; } = Environment.OSVersion.ToString();
        public static string deviceModel { get; set; } = "Host";
        public static string deviceUniqueIdentifier { get; set; } = "host-device";
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public partial struct Scene
    {
        public Scene(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }
        public string name { get; }
        public int buildIndex { get; }
        public bool isLoaded => name != null;
    }

    public static partial class SceneManager
    {
        static Scene s_active = new Scene("", 0);
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        /// <summary>
        /// Setting the empty name drops every sceneLoaded handler, which Unity never does by
        /// itself.
        /// </summary>
        internal static void SetActive(string name, int index) { s_active = new Scene(name, index); if (name == "") sceneLoaded = null; }
        internal static void RaiseLoaded() => sceneLoaded?.Invoke(s_active, LoadSceneMode.Single);
        static int IndexOf(string name) => Host.Scenes.IndexOf(name);
        static string NameAt(int index) => index >= 0 && index < Host.Scenes.Count ? Host.Scenes[index] : index.ToString();
        public static Scene GetActiveScene() => s_active;
        /// <summary>
        /// The index is ignored and the active scene comes back; Unity returns the loaded scene at
        /// that index and throws when it is out of range.
        /// </summary>
        public static Scene GetSceneAt(int index) => s_active;
        public static int sceneCount => 1;
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName, IndexOf(sceneName), null);
        public static void LoadScene(int index) => Engine.RequestScene(NameAt(index), index, null);
        /// <summary>
        /// The mode is ignored, so Additive acts as Single; in Unity an additive load keeps the
        /// current scene.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode) => LoadScene(sceneName);
        public static AsyncOperation LoadSceneAsync(string sceneName) { var op = new AsyncOperation(); Engine.RequestScene(sceneName, IndexOf(sceneName), op); return op; }
        public static AsyncOperation LoadSceneAsync(int index) { var op = new AsyncOperation(); Engine.RequestScene(NameAt(index), index, op); return op; }
    }
}
