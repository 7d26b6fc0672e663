/*
 * Displays the stored "error" setting in a scrolling text view and lets a button replace it. The
 * constructor and the click handler both read it through one settings service, which is created on
 * first use.
 */
using System;
using AlraFen.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlraFen
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ErrorPage : ContentPage
    {
        private SettingsService _settingsService;
        private SettingsService SettingsService => _settingsService ?? (_settingsService = new SettingsService());

        public ErrorPage()
        {
            InitializeComponent();

            string displayError = SettingsService.GetAndroidStringProperty("error");

            errorScrollViewText.Text = displayError;
        }

        private void Button_Clicked(object sender, EventArgs e)
        {
            SettingsService.SetStringProperty("error", "Error Cleared!");

            // Reads the value back instead of showing the literal, so the view shows whatever the
            // read returns.
            string displayError = SettingsService.GetAndroidStringProperty("error");

            errorScrollViewText.Text = displayError;
        }
    }
}
