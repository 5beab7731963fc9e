// Stand-in for the Unity engine (immediate-mode GUI: GUI, GUILayout, GUISkin, GUIStyle): nothing is drawn; the
// labels of the latest frame that drew any are kept in Host.GuiLabels for the host to read.
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class GUIStyle { }

    public partial class GUISkin : ScriptableObject
    {
        public GUIStyle box = new GUIStyle();
        public GUIStyle[] customStyles = new GUIStyle[0];
    }

    public static partial class GUI
    {
        static GUISkin s_skin;
        public static GUISkin skin { get => s_skin ?? (s_skin = ScriptableObject.CreateInstance<GUISkin>()); set => s_skin = value; }
    }

    public static partial class GUILayout
    {
        static int s_frame = -1;
        public static void BeginArea(Rect screenRect, GUIStyle style) { }
        public static void EndArea() { }
        public static void Label(string text, GUIStyle style) => Label(text);
        public static void Label(string text)
        {
            if (s_frame != Time.frameCount) { Host.GuiLabels.Clear(); s_frame = Time.frameCount; }
            Host.GuiLabels.Add(text);
        }
    }

    public static partial class Host
    {
        /// <summary>The labels that OnGUI drew in the latest frame that drew any.</summary>
        public static readonly List<string> GuiLabels = new List<string>();
        static readonly bool s_guiReset = Subscribe(() => { GuiLabels.Clear(); GUI.skin = null; });
        static bool Subscribe(System.Action a) { Resetting += a; return true; }
    }
}
