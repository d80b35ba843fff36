// Stand-in for Unity's UnityEngine.Random: seeded random numbers.
using System;

namespace UnityEngine
{
    public static class Random
    {
        static System.Random s_Rng = new System.Random();
        static int s_Seed;

        public static int seed { get { return s_Seed; } set { InitState(value); } }
        /// <summary>
        /// A given seed yields the System.Random sequence, not the numbers Unity produces for that
        /// seed.
        /// </summary>
        public static void InitState(int seed) { s_Seed = seed; s_Rng = new System.Random(seed); }

        // int: max exclusive; float: both ends inclusive.
        public static int Range(int min, int max) { return min < max ? s_Rng.Next(min, max) : min; }
        public static float Range(float min, float max) { return min + (max - min) * value; }
        public static float value { get { return (float)(s_Rng.Next(0, 16777217) / 16777216.0); } }

        public static Vector3 onUnitSphere
        {
            get
            {
                float z = Range(-1f, 1f), a = Range(0f, 2f * Mathf.PI), r = Mathf.Sqrt(1f - z * z);
                return new Vector3(r * Mathf.Cos(a), r * Mathf.Sin(a), z);
            }
        }
        public static Vector3 insideUnitSphere { get { return onUnitSphere * Mathf.Pow(value, 1f / 3f); } }
        public static Vector2 insideUnitCircle
        {
            get { float a = Range(0f, 2f * Mathf.PI), r = Mathf.Sqrt(value); return new Vector2(r * Mathf.Cos(a), r * Mathf.Sin(a)); }
        }
    }
}
