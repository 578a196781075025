using System;
using System.Collections.Generic;

namespace Briletec
{
    public static class RandomHelper
    {
        /// <summary>
        /// Returns an index of the weight list, each with the chance of its weight in the sum. For
        /// example 50, 30, 20 gives index 1 three times in ten. Zero weights are never picked; a
        /// list whose weights are all zero gives 0.
        /// </summary>
        public static int WeightedRandom(Random rand, List<int> weights)
        {
            int sum = 0;
            foreach (int weight in weights)
            {
                sum += weight;
            }

            if (sum <= 0)
                return 0;

            int roll = rand.Next(sum);
            for (int i = 0; i < weights.Count; i++)
            {
                if (roll < weights[i])
                    return i;
                roll -= weights[i];
            }
            return weights.Count - 1;
        }

        public static T GetRandomListItem<T>(List<T> list)
        {
            return list[UnityEngine.Random.Range(0, list.Count)];
        }

        /// <summary>
        /// Returns a copy of the weights with factor added to every weight from index fromIndex to
        /// toIndex (both included, as far as the list goes), so a bonus shifts the draw toward
        /// the higher entries. Zero weights stay zero, so entries that cannot occur still cannot.
        /// Example: 60, 30, 10, 0 with factor 5 from 1 to 5 gives 60, 35, 15, 0.
        /// </summary>
        public static List<int> AddFactorToWeightList(List<int> weights, int factor, int fromIndex, int toIndex)
        {
            List<int> result = new List<int>(weights);
            for (int i = fromIndex; i <= toIndex && i < result.Count; i++)
            {
                if (result[i] > 0)
                    result[i] += factor;
            }
            return result;
        }
    }
}
