// Stand-in for UnityEngine's Random: one shared generator, seedable with InitState(seed) for repeatable runs.
using System;

namespace UnityEngine
{
    public static class Random
    {
        const int Steps = 1 << 24;
        static System.Random rng = new System.Random();

        public static void InitState(int seed) { rng = new System.Random(seed); }

        // Uniform in [0, 1], both ends included.
        public static float value { get { return rng.Next(Steps + 1) / (float)Steps; } }

        // Uniform in [min, max], both ends included.
        public static float Range(float min, float max) { return min + (max - min) * value; }

        // Uniform in [min, max): max is excluded. Returns min when max == min; in (max, min] when max < min.
        public static int Range(int min, int max)
        {
            if (max > min) return (int)(min + (long)(rng.NextDouble() * ((long)max - min)));
            if (max == min) return min;
            return (int)(min - (long)(rng.NextDouble() * ((long)min - max)));
        }

        // Uniform point inside the sphere of radius 1.
        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    var p = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (p.sqrMagnitude <= 1f) return p;
                }
            }
        }
    }
}
