// Stand-in for the Unity engine: Gizmos. Nothing is drawn; each Draw* call is kept in `Gizmos.Drawn` (with the
// colour at the time) for tests to read, and the list empties on Host.Reset.
using System.Collections.Generic;

namespace UnityEngine
{
    public static partial class Gizmos
    {
        public static readonly List<(string kind, Vector3 center, Vector3 size, float radius, Color color)> Drawn =
            new List<(string, Vector3, Vector3, float, Color)>();
        static Gizmos() { Host.Resetting += () => { Drawn.Clear(); color = Color.white; }; }

        public static Color color { get; set; } = Color.white;
        public static void DrawCube(Vector3 center, Vector3 size) => Drawn.Add(("Cube", center, size, 0f, color));
        public static void DrawWireCube(Vector3 center, Vector3 size) => Drawn.Add(("WireCube", center, size, 0f, color));
        public static void DrawSphere(Vector3 center, float radius) => Drawn.Add(("Sphere", center, Vector3.zero, radius, color));
        public static void DrawWireSphere(Vector3 center, float radius) => Drawn.Add(("WireSphere", center, Vector3.zero, radius, color));
    }
}
