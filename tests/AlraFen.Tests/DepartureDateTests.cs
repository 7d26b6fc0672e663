using System;
using System.IO;
using AlraFen.Models;
using StandIn;
using Xunit;

namespace AlraFen.Tests
{
    public class DepartureDateTests
    {
        [Fact]
        public void DepartureDateSurvivesARestartAndGivesTheDaysLeft()
        {
            var device = Path.Combine(Path.GetTempPath(), "alrafen-test-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("ALRAFEN_DEVICE_DIR", device);
            Phone.Reset();

            AppSettings.DepartureDate = DateTime.Today.AddDays(30);

            Phone.Reset(); // a restart: every setting is read again from the device folder
            Assert.Equal(DateTime.Today.AddDays(30), AppSettings.DepartureDate);
            Assert.Equal(30, AppSettings.DaysLeft);
            Assert.Equal("Days Left: 30", AppSettings.DaysLeftString);
        }
    }
}
