// Stand-in for Unity's Mathf and Random (Random seeded from the SEED setting, default 0).
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Deg2Rad = PI / 180f;
        public const float Rad2Deg = 180f / PI;

        public static float Abs(float f) { return Math.Abs(f); }
        public static float Sin(float f) { return (float)Math.Sin(f); }
        public static float Cos(float f) { return (float)Math.Cos(f); }
        public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
        public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
        public static float Repeat(float t, float length) { return Clamp(t - (float)Math.Floor(t / length) * length, 0f, length); }
        public static float PingPong(float t, float length) { t = Repeat(t, length * 2f); return length - Abs(t - length); }
    }

    public static class Random
    {
        /// <summary>
        /// Seeds from the SEED environment variable, or 0 when it is unset or not a number, so each
        /// run repeats the same sequence, unlike Unity, which seeds differently each start.
        /// </summary>
        static System.Random s_random = new System.Random(EnvSeed());

        static int EnvSeed() { return int.TryParse(Environment.GetEnvironmentVariable("SEED"), out int s) ? s : 0; }
        internal static void Reseed() { s_random = new System.Random(EnvSeed()); }

        // min inclusive, max exclusive (min when max <= min)
        public static int Range(int min, int max) { return max <= min ? min : s_random.Next(min, max); }
        // both ends inclusive
        public static float Range(float min, float max) { return min + (float)s_random.NextDouble() * (max - min); }
    }
}
