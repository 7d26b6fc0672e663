/*
 * Shows a set of theme colour buttons. A click stores the chosen hex string in AppSettings and in
 * shared application resources, then asks the host to close the view through the
 * CloseChooseColorView callback.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using AlraFen.Models;

namespace AlraFen.Services.DisplayPopUpViews
{

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChooseColorView : ContentView
    {
        /// <summary>
        /// The host must assign this before any button is clicked, because both handlers invoke it
        /// without a null check, always passing false.
        /// </summary>
        public Action<bool> CloseChooseColorView { get; set; }

        public ChooseColorView()
        {
            BindingContext = new PdfSettingsModel();

            InitializeComponent();
        }

        void ClosePdfOptions_Clicked(object sender, System.EventArgs e)
        {
            CloseChooseColorView(false);
        }

        void Color_Clicked(object sender, EventArgs args)
        {
            // This throws if the sender is not a Button or its CommandParameter is not a string,
            // and a null parameter fails at TrimStart.
            var clickedButton = (Xamarin.Forms.Button)sender;

            // Update the colors in the entire app
            AppSettings.AppliedThemeCardHexNumber = ((string)clickedButton.CommandParameter).TrimStart('#');

            // Dynamic resource lookups across the app read this key; the stored string has no
            // leading '#', so "#FF5722" becomes "FF5722".
            Application.Current.Resources["SelectedAppThemeColor"] = AppSettings.AppliedThemeCardHexNumber;

            Application.Current.Resources["SelectedAppThemeColorOp80"] = AppSettings.AppliedThemeCardHexNumber.Replace("#", "#CC"); // (Opacity at #80)
            Application.Current.Resources["SelectedAppThemeColorOp60"] = AppSettings.AppliedThemeCardHexNumber.Replace("#", "#99"); // (Opacity at #60) used for checklistitems card 
            Application.Current.Resources["SelectedAppThemeColorOp20"] = AppSettings.AppliedThemeCardHexNumber.Replace("#", "#33"); // (Opacity at #20) used for month picker card 

            // SyncPrimaryColor receives that same stripped string.
            Application.Current.Resources["SyncPrimaryColor"] = AppSettings.AppliedThemeCardHexNumber;

            // Closing happens only after every resource write above has completed.
            CloseChooseColorView(false);
        }
    }
}
