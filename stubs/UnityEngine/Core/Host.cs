// Stand-in only (no Unity counterpart): the host's part of the engine. It runs frames, lays scenes, registers
// prefabs and resources, sets the input state and keeps what the engine reported (log, opened URLs, quit).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static partial class Host
    {
        /// <summary>Every line that Debug wrote, in order.</summary>
        public static readonly List<string> Log = new List<string>();
        public static readonly List<string> OpenedUrls = new List<string>();
        public static bool QuitRequested { get; internal set; }
        /// <summary>Also write the log to the console (the example does).</summary>
        public static bool EchoLog { get; set; }
        /// <summary>The scenes in the build, in order (SceneManager.LoadScene by index).</summary>
        public static readonly List<string> Scenes = new List<string>();
        /// <summary>What lays a scene's objects once it has loaded; Awake and OnEnable run after it.</summary>
        public static readonly Dictionary<string, Action> SceneLayouts = new Dictionary<string, Action>();
        public static event Action<string> SceneLoaded;
        /// <summary>Stand-ins of other services add their own reset here.</summary>
        public static event Action Resetting;
        internal static readonly Dictionary<string, Object> Resources = new Dictionary<string, Object>();
        static string s_dataPath;

        public static string PersistentDataPath
        {
            get { if (s_dataPath == null) PersistentDataPath = Path.Combine(Path.GetTempPath(), "unity-host", Guid.NewGuid().ToString("N")); return s_dataPath; }
            set { s_dataPath = value; Directory.CreateDirectory(value); PlayerPrefs.Unload(); }
        }

        /// <summary>Forgets every object, time, input, prefs, registry and record, as a fresh start.</summary>
        public static void Reset()
        {
            Resetting?.Invoke();
            Engine.Clear();
            Log.Clear(); OpenedUrls.Clear(); Scenes.Clear(); SceneLayouts.Clear(); Resources.Clear();
            SceneLoaded = null; QuitRequested = false;
            Time.Reset(); UnityEngine.Input.Reset(); UnityEngine.SceneManagement.SceneManager.SetActive("", 0);
            s_dataPath = null; PlayerPrefs.Unload();
            Screen.width = 1024; Screen.height = 600;
        }

        public static void Frame(float dt = 1 / 60f) => Engine.Step(dt);
        public static void Frames(int n, float dt = 1 / 60f) { for (int i = 0; i < n; i++) Engine.Step(dt); }
        /// <summary>Runs frames until <paramref name="cond"/> holds; false when it didn't within the frames.</summary>
        public static bool RunUntil(Func<bool> cond, int maxFrames = 600, float dt = 1 / 60f)
        {
            for (int i = 0; i < maxFrames; i++) { if (cond()) return true; Engine.Step(dt); if (i % 20 == 19) System.Threading.Thread.Sleep(1); }
            return cond();
        }

        /// <summary>Builds objects as a scene holds them: their Awake and OnEnable run when <paramref name="build"/> ends.</summary>
        public static void Lay(Action build) => Engine.Lay(build);
        /// <summary>Builds a prefab: an object outside the scene, with no messages, to be instantiated.</summary>
        public static GameObject MakePrefab(Func<GameObject> build)
        {
            bool was = Engine.BuildingAsset;
            Engine.BuildingAsset = true;
            try { return build(); } finally { Engine.BuildingAsset = was; }
        }
        /// <summary>What Resources.Load(path) returns.</summary>
        public static void RegisterResource(string path, Object obj) => Resources[path] = obj;
        public static void LoadScene(string name) => UnityEngine.SceneManagement.SceneManager.LoadScene(name);
        /// <summary>The player quits: OnApplicationQuit reaches every running script.</summary>
        public static void Quit() { QuitRequested = true; Engine.SendToAll("OnApplicationQuit"); PlayerPrefs.Save(); }

        internal static void RaiseSceneLoaded(string name) => SceneLoaded?.Invoke(name);
        internal static void Write(string line)
        {
            Log.Add(line);
            if (EchoLog) Console.WriteLine(line);
        }
    }
}

namespace UnityEngine
{
    public static partial class Host
    {
        /// <summary>Sets a field (serialized or not, public or private) as the editor would in a scene; returns the target.</summary>
        public static T Set<T>(T target, string field, object value)
        {
            Field(target.GetType(), field).SetValue(target, value);
            return target;
        }
        /// <summary>Reads a field, public or private.</summary>
        public static TValue Get<TValue>(object target, string field) => (TValue)Field(target.GetType(), field).GetValue(target);
        static System.Reflection.FieldInfo Field(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var f = t.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
                if (f != null) return f;
            }
            throw new MissingFieldException(type.Name, name);
        }
    }
}
