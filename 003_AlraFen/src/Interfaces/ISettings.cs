/*
 * App settings contract: notification toggles, a no-notify window held as start and finish
 * TimeSpans, selected image, departure date, days left, logging and the applied theme card colour.
 */
using System;

namespace AlraFen.Interfaces
{
    public interface ISettings
    {
        bool FirstUseInitializationComplete { get; set; }
        bool SendNotifications { get; set; }
        bool SendVacationTips { get; set; }
        bool CyteraHotel { get; set; }
        bool CyteraWorld { get; set; }
        bool CyteraLand { get; set; }
        TimeSpan NoNotifyStart { get; set; }
        TimeSpan NoNotifyFinish { get; set; }
        string SelectedImage { get; set; }
        DateTime DepartureDate { get; set; }
        /// <summary>
        /// Get-only here, while DaysLeftString beside it can also be set.
        /// </summary>
        int DaysLeft { get; }
        string DaysLeftString { get; set; }
        bool EnableLogging { get; set; }
        string AppliedThemeCardHexNumber { get; set; }
        bool FirstTimeUseQuestionsAnswered { get; set; }
    }
}
