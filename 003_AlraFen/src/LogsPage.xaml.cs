/*
 * Shows a stored "logs" string in a scrollable text view and lets the user clear or refresh it.
 * Each button handler writes the "logs" value through a lazily created SettingsService, reads it
 * again and displays what it gets.
 */
using AlraFen.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlraFen
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LogsPage : ContentPage
    {
        private SettingsService _settingsService;
        /// <summary>
        /// Created on first use, then reused by the constructor and both handlers.
        /// </summary>
        private SettingsService SettingsService => _settingsService ?? (_settingsService = new SettingsService());

        public LogsPage()
        {
            InitializeComponent();
            string valueText = SettingsService.GetAndroidStringProperty("logs");


            logsScrollViewText.Text = valueText;

        }

        private void Button_Clicked(object sender, EventArgs e)
        {
            // Replaces the whole log with a single timestamped cleared marker.
            SettingsService.SetStringProperty("logs", " Logs Cleared! " + DateTime.Now.ToLocalTime());
            var log = SettingsService.GetAndroidStringProperty("logs");
            logsScrollViewText.Text = log; ;
        }

        private void RefreshButton_Clicked(object sender, EventArgs e)
        {
            var log = SettingsService.GetAndroidStringProperty("logs");

            // Prepends a timestamped refresh marker on its own line, keeping the previous log
            // below it.
            SettingsService.SetStringProperty("logs", " Refreshed! " + DateTime.Now.ToLocalTime() + Environment.NewLine + log);
            log = SettingsService.GetAndroidStringProperty("logs");
            logsScrollViewText.Text = log; ;
        }
    }
}
