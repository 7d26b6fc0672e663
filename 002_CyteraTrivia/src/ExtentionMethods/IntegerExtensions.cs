/*
 * Turns an int into its English ordinal text, such as 1 into "1st" and 22 into "22nd".
 */
using System;

namespace CyteraTrivia.ExtentionMethods
{
    public static class IntegerExtensions
    {
        public static string DisplayWithSuffix(this int num)
        {
            // The endings 11, 12 and 13 are checked before 1, 2 and 3, so 111 gives "111th" but 21
            // gives "21st".
            if (num.ToString().EndsWith("11")) return num.ToString() + "th";
            if (num.ToString().EndsWith("12")) return num.ToString() + "th";
            if (num.ToString().EndsWith("13")) return num.ToString() + "th";
            if (num.ToString().EndsWith("1")) return num.ToString() + "st";
            if (num.ToString().EndsWith("2")) return num.ToString() + "nd";
            if (num.ToString().EndsWith("3")) return num.ToString() + "rd";
            return num.ToString() + "th";
        }
    }
}
