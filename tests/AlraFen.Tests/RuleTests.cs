/*
 * Checks the ordinal suffix: 11 to 13 take "th" whatever the last digit, as 111 and 12 show. The
 * attribute runs tests one at a time, since they share static device state.
 */
using AlraFen.ExtentionMethods;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AlraFen.Tests
{
    public class RuleTests
    {
        [Fact]
        public void OrdinalSuffixTreatsTeensApart()
        {
            Assert.Equal("1st", 1.DisplayWithSuffix());
            Assert.Equal("22nd", 22.DisplayWithSuffix());
            Assert.Equal("103rd", 103.DisplayWithSuffix());
            Assert.Equal("111th", 111.DisplayWithSuffix());
            Assert.Equal("12th", 12.DisplayWithSuffix());
        }
    }
}
