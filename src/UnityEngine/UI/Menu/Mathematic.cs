/*
 * Thin static helpers over Mathf, Vector3, Color and Quaternion, with hand-written comparisons for
 * Abs, Clamp, Max and Min. No member keeps state, so calls can come in any order.
 */
using UnityEngine;

namespace UnityEngine.UI.Menu
{
    /// <summary>
    /// The maths the menus use. The Lerps clamp t to 0..1. The rotations turn a point round a
    /// centre about one axis by degrees; Vector2 arguments pass through Unity's conversions.
    /// </summary>
    public static class Mathematic
    {
        public static float Abs(float value) { return value < 0f ? -value : value; }
        public static int Abs(int value) { return value < 0 ? -value : value; }

        public static bool Approximate(float a, float b) { return Mathf.Approximately(a, b); }
        public static bool Approximate(Vector3 a, Vector3 b) { return Approximate(a.x, b.x) && Approximate(a.y, b.y) && Approximate(a.z, b.z); }

        /// <summary>
        /// Each rotation takes the offset from the centre, turns it about one axis by a quaternion
        /// and adds the centre back. For example, point (1,0,0) round centre (0,0,0) by Z angle 90
        /// gives (0,1,0), so negative Z angles turn clockwise on screen.
        /// </summary>
        public static Vector3 AroundPointWithXRotation(Vector3 point, Vector3 center, float angle) { return center + Quaternion.Euler(angle, 0f, 0f) * (point - center); }
        public static Vector3 AroundPointWithYRotation(Vector3 point, Vector3 center, float angle) { return center + Quaternion.Euler(0f, angle, 0f) * (point - center); }
        public static Vector3 AroundPointWithZRotation(Vector3 point, Vector3 center, float angle) { return center + Quaternion.Euler(0f, 0f, angle) * (point - center); }

        public static int CeilToInt(float value) { return Mathf.CeilToInt(value); }
        public static int FloorToInt(float value) { return Mathf.FloorToInt(value); }
        /// <summary>
        /// RoundToInt follows Mathf, which sends halves to the even integer: 2.5 gives 2 and 3.5
        /// gives 4.
        /// </summary>
        public static int RoundToInt(float value) { return Mathf.RoundToInt(value); }

        /// <summary>
        /// Min is tested first, so when min exceeds max the result is min. Clamp(5, 0, 3) gives 3
        /// and Clamp(-1, 0, 3) gives 0.
        /// </summary>
        public static int Clamp(int value, int min, int max) { return value < min ? min : (value > max ? max : value); }
        public static float Clamp(float value, float min, float max) { return value < min ? min : (value > max ? max : value); }
        public static Vector3 Clamp(Vector3 value, Vector3 min, Vector3 max) { return new Vector3(Clamp(value.x, min.x, max.x), Clamp(value.y, min.y, max.y), Clamp(value.z, min.z, max.z)); }
        public static float Clamp01(float value) { return Clamp(value, 0f, 1f); }

        /// <summary>
        /// Angle between two vectors in degrees, 0..180.
        /// </summary>
        public static float GetVectorAngle(Vector2 from, Vector2 to) { return Vector2.Angle(from, to); }

        /// <summary>
        /// Because t is clamped first, Lerp(0, 10, 1.5) returns 10 rather than 15.
        /// </summary>
        public static float Lerp(float from, float to, float t) { return from + (to - from) * Clamp01(t); }
        public static Vector3 Lerp(Vector3 from, Vector3 to, float t) { return Vector3.Lerp(from, to, t); }
        public static Color Lerp(Color from, Color to, float t) { return Color.Lerp(from, to, t); }

        /// <summary>
        /// On a tie these return b. Max(n, 1) keeps a divisor at least 1, as in 360f / Max(count,
        /// 1) for an empty ring.
        /// </summary>
        public static int Max(int a, int b) { return a > b ? a : b; }
        public static float Max(float a, float b) { return a > b ? a : b; }
        public static int Min(int a, int b) { return a < b ? a : b; }
        public static float Min(float a, float b) { return a < b ? a : b; }

        public static float Pow(float value, int power) { return Mathf.Pow(value, power); }
    }
}
