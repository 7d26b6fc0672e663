/*
 * Collects PDF export options in a popup view: which lists to print and a file name, both written
 * to PdfSettings as the user edits. Ticking a box or tapping its row updates the selected list
 * names, and typing in the file name box checks each keystroke. The view reports back only through
 * ClosePdfOptions, which the host must set before any button is pressed.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using AlraFen.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlraFen.Services.DisplayPopUpViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PdfOptionsView : ContentView
    {
        public Action<bool> ClosePdfOptions { get; set; }

        public PdfOptionsView()
        {
            BindingContext = new PdfSettingsModel();
            InitializeComponent();
        }

        private void ClosePdfOptions_Clicked(object sender, EventArgs e)
        {
            // Passes false when the user dismisses the view, so the caller can tell it apart from
            // a generate request.
            ClosePdfOptions.Invoke(false);
        }

        private void GeneratePdfButton_Clicked(object sender, EventArgs e)
        {
            // Sends true only when at least one list is selected; otherwise the view stays open
            // and shows a warning.
            if (PdfSettings.SelectedLists.Any())
                ClosePdfOptions.Invoke(true);
            else
                ShowWarningMessage("Please select atleast 1 list to print");
        }

        private void CheckBox_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            var checkbox = (CheckBox) sender;
            // The list name is found by layout position: the checkbox's parent must be a
            // StackLayout whose second child is a Label.
            var listName = ((Label) ((StackLayout) checkbox.Parent).Children[1]).Text;

            var selectedLists = PdfSettings.SelectedLists;
            if (checkbox.IsChecked)
            {
                // This check keeps a name from being added twice.
                if(!selectedLists.Contains(listName))
                    selectedLists.Add(listName);
            }
            else
            {
                selectedLists.Remove(listName);
            }

            PdfSettings.SelectedLists = selectedLists;
        }

        private void ListGroupToPrint_Tapped(object sender, EventArgs e)
        {
            var childrenElements = ((StackLayout) sender).Children;

            var checkbox = (CheckBox) childrenElements[0];
            // Toggling the box raises CheckBox_CheckedChanged, so tapping a row updates the
            // selection the same way a direct tick does.
            checkbox.IsChecked = !checkbox.IsChecked;
        }

        private async void ShowWarningMessage(string warningMessage)
        {
            lblWarningText.Text = warningMessage;
            lblWarningText.IsVisible = true;

            // The label fades out and back in twice (about one second in total) and ends fully
            // visible.
            await lblWarningText.FadeTo(0, 250, Easing.BounceIn);
            await lblWarningText.FadeTo(1, 250, Easing.BounceOut);
            await lblWarningText.FadeTo(0, 250, Easing.BounceIn);
            await lblWarningText.FadeTo(1, 250, Easing.BounceOut);
        }

        private void FileName_TextChanged(object sender, TextChangedEventArgs args)
        {
            var entry = (Entry) sender;

            if (!string.IsNullOrWhiteSpace(args.NewTextValue))
            {
                // Only letters, digits, spaces and underscores are accepted, and the length is
                // capped at 30.
                var isValid = Regex.IsMatch(args.NewTextValue, "^[a-zA-Z0-9 _]+$", RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(250));
                if (isValid && entry.Text.Length <= 30)
                    entry.Text = args.NewTextValue;
                else
                    entry.Text = args.NewTextValue.Remove(args.NewTextValue.Length - 1);
            }

            // Empty or whitespace-only text skips the checks but is still saved.
            PdfSettings.PdfFileName = entry.Text;
        }
    }
}
