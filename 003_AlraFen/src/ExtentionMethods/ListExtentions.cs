/*
 * Shuffles a list in place by the Fisher–Yates method: walking down from the end, each slot swaps
 * with a random slot at or before it.
 */
using System.Collections.Generic;

namespace AlraFen.ExtentionMethods
{
    public static class ListExtentions
    {
        public static void ShuffleList<T>(this IList<T> list)
        {
            var n = list.Count;
            while (n > 1)
            {
                n--;
                var k = rng.Next(n + 1);
                var value = list[k];
                list[k] = list[n];
                list[n] = value;
            }
        }
        /// <summary>
        /// One generator is shared by every call instead of a new one per shuffle.
        /// </summary>
        static System.Random rng = new System.Random();
    }
}
