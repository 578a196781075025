// Stand-in for the Unity engine's Random (UnityEngine), written for this project's callers.
using System;

namespace UnityEngine
{
    /// <summary>Engine-wide random numbers, seeded from the clock like the engine's generator.</summary>
    public static class Random
    {
        private static readonly System.Random generator = new System.Random();

        /// <summary>Whole number in [min, max): the maximum is excluded. Gives min when max is not above min.</summary>
        public static int Range(int min, int max)
        {
            if (max <= min)
            {
                return min;
            }
            return generator.Next(min, max);
        }

        /// <summary>Float in [min, max], both ends included.</summary>
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        /// <summary>Float in [0, 1], both ends included.</summary>
        public static float value
        {
            get { return (float)(generator.Next(0, 16777217) / 16777216.0); }
        }
    }
}
