// Stand-in for the Unity engine: LayerMask (a bit per layer) and the project's layer names.
using System;

namespace UnityEngine
{
    [Serializable]
    public partial struct LayerMask
    {
        // Unity's built-in layers; the host names the project's own layers with SetLayerName.
        static readonly string[] names = new string[32];
        static LayerMask()
        {
            names[0] = "Default"; names[1] = "TransparentFX"; names[2] = "Ignore Raycast"; names[4] = "Water"; names[5] = "UI";
        }

        /// <summary>Stand-in only: what the project's Tags and Layers settings would name layer <paramref name="layer"/>.</summary>
        public static void SetLayerName(int layer, string name) => names[layer] = name;

        public int value { get; set; }

        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };

        public static string LayerToName(int layer) => layer >= 0 && layer < 32 ? names[layer] ?? "" : "";
        public static int NameToLayer(string name) => string.IsNullOrEmpty(name) ? -1 : Array.IndexOf(names, name);

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string n in layerNames) { int l = NameToLayer(n); if (l >= 0) mask |= 1 << l; }
            return mask;
        }
    }
}
