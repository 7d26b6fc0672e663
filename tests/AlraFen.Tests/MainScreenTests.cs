using Xunit;

namespace AlraFen.Tests
{
    public class MainScreenTests
    {
        [Fact]
        public void TheAppStartsOnTheMainScreenWithTheFirstRunQuestions()
        {
            var screen = TestPhone.Start();
            Assert.Contains("Days To Go", screen);
            Assert.Contains("When does your trip start?", screen);
        }
    }
}
