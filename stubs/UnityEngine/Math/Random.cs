// Stand-in for the Unity engine: UnityEngine.Random (one shared seeded generator).
namespace UnityEngine
{
    public static partial class Random
    {
        static System.Random rng = new System.Random();

        public static void InitState(int seed) => rng = new System.Random(seed);

        // 0..1, both ends included.
        public static float value => (float)(rng.Next(0, 16777217) / 16777216.0);

        // The maximum is excluded; with max < min the result lies in (max, min].
        public static int Range(int min, int max) =>
            max > min ? rng.Next(min, max) : max == min ? min : min - rng.Next(0, min - max);

        // Both ends included.
        public static float Range(float min, float max) => min + (max - min) * value;

        public static Color ColorHSV() => Color.HSVToRGB(value, value, value);
    }
}
