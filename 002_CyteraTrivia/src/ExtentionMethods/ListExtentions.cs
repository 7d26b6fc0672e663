/*
 * Shuffles a list in place with Fisher-Yates swaps, using one shared Random.
 */
using System;
using System.Collections.Generic;

namespace CyteraTrivia.ExtentionMethods
{
    public static class ListExtentions
    {
        private static Random rng = new Random();

        public static void ShuffleList<T>(this IList<T> list)
        {
            int n = list.Count;
            while (n > 1)
            {
                n--;
                // k runs from 0 to n inclusive, so an item can stay where it is. Lists of 0 or 1
                // items are left unchanged.
                int k = rng.Next(n + 1);
                T value = list[k];
                list[k] = list[n];
                list[n] = value;
            }
        }
    }
}
