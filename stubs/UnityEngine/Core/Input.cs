// Stand-in for the Unity engine: Input. Everything it answers comes from the state the host sets through
// Host.Input; a key pressed by the host is "down" for the next frame only and held until released.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum CursorLockMode { None, Locked, Confined }

    public partial struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
        public int tapCount { get; set; }
    }

    public static partial class Cursor
    {
        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; }
    }

    /// <summary>The input the host gives the next frames (stand-in only).</summary>
    public sealed partial class HostInput
    {
        internal readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        internal readonly HashSet<KeyCode> pendingDown = new HashSet<KeyCode>(), pendingUp = new HashSet<KeyCode>();
        internal readonly HashSet<string> buttonsHeld = new HashSet<string>(), buttonsDown = new HashSet<string>(), pendingButtons = new HashSet<string>();
        public readonly Dictionary<string, float> Axes = new Dictionary<string, float>();
        public readonly List<Touch> Touches = new List<Touch>();
        public string[] JoystickNames = new string[0];
        public Vector3 MousePosition;
        public string InputString = "";

        public void Press(KeyCode k) { pendingDown.Add(k); held.Add(k); }
        public void Release(KeyCode k) { if (held.Remove(k)) pendingUp.Add(k); }
        public void Tap(KeyCode k) { Press(k); pendingUp.Add(k); }
        public void PressButton(string name) { pendingButtons.Add(name); buttonsHeld.Add(name); }
        public void ReleaseButton(string name) => buttonsHeld.Remove(name);
        public void SetAxis(string name, float value) => Axes[name] = value;
    }

    public static partial class Input
    {
        static HostInput s => Host.Input;
        internal static void BeginFrame()
        {
            s.down.Clear(); s.down.UnionWith(s.pendingDown); s.pendingDown.Clear();
            s.up.Clear(); s.up.UnionWith(s.pendingUp.Where(k => !s.down.Contains(k))); s.pendingUp.ExceptWith(s.up);
            foreach (var k in s.pendingUp.ToArray()) s.held.Remove(k);
            s.buttonsDown.Clear(); s.buttonsDown.UnionWith(s.pendingButtons); s.pendingButtons.Clear();
        }
        internal static void Reset() => Host.Input = new HostInput();

        public static bool GetKey(KeyCode key) => s.held.Contains(key) || s.down.Contains(key);
        public static bool GetKeyDown(KeyCode key) => s.down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => s.up.Contains(key);
        public static bool GetKey(string name) => GetKey(Parse(name));
        public static bool GetKeyDown(string name) => GetKeyDown(Parse(name));
        public static bool GetKeyUp(string name) => GetKeyUp(Parse(name));
        /// <summary>
        /// A key name that is not a KeyCode becomes KeyCode.None here, so every query on it gives
        /// false. Unity throws an ArgumentException for an unknown key name.
        /// </summary>
        static KeyCode Parse(string name) => Enum.TryParse<KeyCode>(name.Replace(" ", ""), true, out var k) ? k : KeyCode.None;
        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);
        /// <summary>
        /// A button the host never pressed is simply false in this stub. Unity throws an
        /// ArgumentException when the button is not set up in the input manager.
        /// </summary>
        public static bool GetButton(string name) => s.buttonsHeld.Contains(name) || s.buttonsDown.Contains(name);
        public static bool GetButtonDown(string name) => s.buttonsDown.Contains(name);
        /// <summary>
        /// An axis the host never set reads 0 here. Unity throws an ArgumentException for an axis
        /// that is not set up.
        /// </summary>
        public static float GetAxis(string name) => s.Axes.TryGetValue(name, out var v) ? v : 0f;
        public static float GetAxisRaw(string name) => Mathf.Round(GetAxis(name));
        public static bool anyKey => s.held.Count > 0 || s.down.Count > 0;
        public static bool anyKeyDown => s.down.Count > 0;
        public static Vector3 mousePosition => s.MousePosition;
        public static string inputString => s.InputString;
        public static int touchCount => s.Touches.Count;
        public static Touch[] touches => s.Touches.ToArray();
        public static Touch GetTouch(int index) => s.Touches[index];
        public static string[] GetJoystickNames() => s.JoystickNames;
    }

    public static partial class Host
    {
        /// <summary>The input state the scripts read.</summary>
        public static HostInput Input { get; internal set; } = new HostInput();
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    /// <summary>
    /// The limits are dropped in this stub. Unity keeps them in the attribute's public min and max
    /// fields.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class TextAreaAttribute : Attribute { public TextAreaAttribute() { } public TextAreaAttribute(int minLines, int maxLines) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class MultilineAttribute : Attribute { public MultilineAttribute() { } public MultilineAttribute(int lines) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } public AddComponentMenu(string menuName, int order) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public RequireComponent(Type t) { } public RequireComponent(Type t, Type t2) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Method)] public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class CreateAssetMenuAttribute : Attribute { public string fileName { get; set; } public string menuName { get; set; } public int order { get; set; } }
}
