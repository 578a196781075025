using System;
using System.Collections.Generic;

namespace Briletec
{
    public static class RandomExtensions
    {
        /// <summary>
        /// Shuffles the list in place (Fisher-Yates), drawing from the given Random, so a seeded
        /// Random gives the same order every time.
        /// </summary>
        public static void Shuffle<T>(this IList<T> list, Random rng)
        {
            for (int i = list.Count - 1; i > 0; i--)
            {
                int j = rng.Next(i + 1);
                T value = list[j];
                list[j] = list[i];
                list[i] = value;
            }
        }
    }
}
