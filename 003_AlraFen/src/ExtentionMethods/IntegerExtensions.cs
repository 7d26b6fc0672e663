/*
 * Appends an English ordinal suffix to an integer by testing the end of its decimal text.
 */
namespace AlraFen.ExtentionMethods
{
    public static class IntegerExtensions
    {
        public static string DisplayWithSuffix(this int num)
        {
            // The 11, 12 and 13 checks must run before the single-digit ones, so 111 gives "111th"
            // and 112 gives "112th" while 21 gives "21st" and 22 gives "22nd".
            if (num.ToString().EndsWith("11"))
            {
                return num + "th";
            }
            if (num.ToString().EndsWith("12"))
            {
                return num + "th";
            }
            if (num.ToString().EndsWith("13"))
            {
                return num + "th";
            }
            if (num.ToString().EndsWith("1"))
            {
                return num + "st";
            }
            if (num.ToString().EndsWith("2"))
            {
                return num + "nd";
            }
            if (num.ToString().EndsWith("3"))
            {
                return num + "rd";
            }
            else
            {
                return num + "th";
            }
        }
    }
}
