/*
 * Main menu of the trivia game. It records in AppSettings how the page was launched, fills the
 * navigation drawer with menu entries, and pushes other pages when buttons are tapped. While
 * AppSettings.PreviouslyOpenedTriviaInCountdown is false, appearing shows a developer popup inside
 * the page's AbsoluteLayout and then toggles the drawer. Disappearing removes any popup that is
 * still open. A hidden tap counter on the version label opens the debug panel.
 */
using CyteraTrivia.Enums;
using CyteraTrivia.Interfaces;
using CyteraTrivia.Models;
using CyteraTrivia.Services;
using Microsoft.AppCenter.Analytics;
using Syncfusion.XForms.Buttons;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace CyteraTrivia
{
    public partial class MainPage : ContentPage
    {
        private IFirebaseAnalytics eventTracker;

        private GameCategoryEnum GameCategory;
        private GameModeEnum GameMode;

        private const int NumberOfTapsRequired = 6;
        private const int ToleranceInMs = 2000;
        private byte NumberOfTaps = 0;
        private DateTime? LastTap = null;

        /// <summary>
        /// When FullApp is given, its value goes to AppSettings.FullApp and RunningWithinCountdown
        /// becomes true. When FullApp is null, AppSettings.FullApp is left unchanged and
        /// RunningWithinCountdown becomes false. Both flags are set before the AppSettingsModel
        /// binding context is created.
        /// </summary>
        public MainPage(bool? FullApp = null)
        {

            InitializeComponent();

            if (FullApp != null)
            {
                AppSettings.FullApp = FullApp.Value;
                AppSettings.RunningWithinCountdown = true;
            }
            else
            {
                AppSettings.RunningWithinCountdown = false;
            }
            BindingContext = new AppSettingsModel();
            eventTracker = DependencyService.Get<IFirebaseAnalytics>();
            var menuItems = new List<MenuItem>();
            // The icon casts expect resources named EmailIcon and CheckForUpdateIcon that are
            // FontImageSource values; otherwise the constructor throws.
            menuItems.Add(new MenuItem() { MenuItemIcon = (FontImageSource)Application.Current.Resources["EmailIcon"], MenuItemText = "Email Developer", MenuAction = ContactDeveloper });
            menuItems.Add(new MenuItem() {MenuItemIcon = (FontImageSource)Application.Current.Resources["CheckForUpdateIcon"],  MenuItemText = "Check For Update", MenuAction = CheckForUpdate });
            listView.ItemsSource = menuItems;

            Analytics.TrackEvent("Accessing Trivia From App");
        }

        protected override async void OnAppearing()
        {
            lblVersion.Text = "Version:" + VersionTracking.CurrentVersion;
            // The flag is set before the popup is awaited, so if the page appears again while the
            // popup is still open, no second popup is shown.
            if (!AppSettings.PreviouslyOpenedTriviaInCountdown)
            {
                AppSettings.PreviouslyOpenedTriviaInCountdown = true;
                if (AppSettings.RunningWithinCountdown)
                {
                    // Content is cast to AbsoluteLayout because the popup lives among that
                    // layout's children, as OnDisappearing's lookup shows. The page's root must be
                    // an AbsoluteLayout.
                    await DisplayPopUp.GeneralOk(
                        (AbsoluteLayout)Content,
                        "Message From The Developer",
                        "The trivia portion of the app is still in beta development and you may experience bugs. There will also be more questions added as time goes on.\n\nI am actively working on the app so please feel free to email me with any questions or suggestions you might have or if you run into any problems.\n\nA whole trivia app within\nCountdown To The Mouse...\nHey, why not....Have Fun!\n\nThank you,\n   Obvevia",
                        "Close"
                       );
                }
                else
                {
                    await DisplayPopUp.GeneralOk(
                    (AbsoluteLayout)Content,
                    "Message From The Developer",
                    "This trivia app is still in beta development and you may experience bugs. There will also be more questions added as time goes on.\n\nI am actively working on the app so please feel free to email me with any questions or suggestions you might have or if you run into any problems.\n\nHave Fun!\n\nThank you,\n   Obvevia",
                    "Close"
                   );
                }

                // This runs only after the popup is closed, because the call above is awaited.
                // ToggleDrawer flips the drawer's state rather than always opening it.
                navigationDrawer.ToggleDrawer();
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            if (DisplayPopUp.PopUpIsOpen)
            {
                // The popup is found by a ClassId equal to the type name DisplayPopUp. If nothing
                // matches, only the reset below runs.
                var PopUp = ((AbsoluteLayout)(Content)).Children.Where(w => w.ClassId == typeof(DisplayPopUp).Name).FirstOrDefault();
                if (PopUp != null)
                    ((AbsoluteLayout)(Content)).Children.Remove(PopUp);

                DisplayPopUp.SetDefaultResultsFrorAllTCS();
            }
        }

        private void hamburgerButton_Clicked(object sender, EventArgs e)
        {
            navigationDrawer.ToggleDrawer();
        }

        private void listView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Setting SelectedItem to null below raises this event again with a null item, which
            // is ignored here. Clearing the selection lets the same entry be chosen again.
            if (e.SelectedItem == null)
                return;
            navigationDrawer.ToggleDrawer();
            var item = (MenuItem)((ListView)sender).SelectedItem;
            ((ListView)sender).SelectedItem = null;
            item.MenuAction();
        }

        private async void FunFactsButton_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new FunFactsPage(), true);
        }


        private async void FirebaseButton_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new FirebasePersonsPage(), true);
        }

        private void ContactDeveloper()
        {
            EmailService.SendTriviaContactDeveloperEmail();
        }

        private void CheckForUpdate()
        {
            DisplayAlert("Comming Soon", "Sorry Not Yet!", "Close");
        }

        private void GameCategoryPicker_SelectionChanged(object sender, Syncfusion.XForms.Buttons.SelectionChangedEventArgs e)
        {
            var segControl = (SfSegmentedControl)sender;
            // The segment order must match the enum's numeric values: index 0 maps to the member
            // whose value is 0, index 1 to value 1, and so on.
            GameCategory = (GameCategoryEnum)segControl.SelectedIndex;
        }

        private async void StartTelvarenRoundButton_Clicked(object sender, EventArgs e)
        {

            await Navigation.PushAsync(new TelvarenThemePage(GameCategory, GameMode), true);
        }

        private async void VersionLabel_Tapped(object sender, EventArgs e)
        {
            // The first tap (LastTap null) sets the count to 1, and each tap less than 2000 ms
            // after the previous one adds 1. Once the count reaches 5, the next quick tap equals
            // NumberOfTapsRequired - 1 = 5, opens the panel and resets the counter. A gap of 2000
            // ms or more restarts the count at 1, counting that tap as the first.
            if (LastTap == null || (DateTime.Now - LastTap.Value).TotalMilliseconds < ToleranceInMs)
            {
                if (NumberOfTaps == NumberOfTapsRequired - 1)
                {
                    await Navigation.PushAsync(new DebugPanelPage(), true);
                    NumberOfTaps = 0;
                    LastTap = null;
                }
                else
                {
                    NumberOfTaps++;
                    LastTap = DateTime.Now;
                }
            }
            else
            {
                NumberOfTaps = 1;
                LastTap = DateTime.Now;
            }
        }

        private async void Category_Clicked(object sender, EventArgs e)
        {
            var category = ((Button)sender).CommandParameter.ToString();
            // CommandParameter must name a GameCategoryEnum member, matched without regard to
            // case; any other text makes Enum.Parse throw.
            await Navigation.PushAsync(new StagingPage((GameCategoryEnum)Enum.Parse(typeof(GameCategoryEnum), category, true)), true);
        }

        private async void myBackButton_Clicked(object sender, EventArgs e)
        {
            OnBackButtonPressed();
            await Navigation.PopAsync();
        }

        private void ContactDeveloper_Clicked(object sender, EventArgs e)
        {
            ContactDeveloper();
        }

        private async void SubmitOwnQuestion_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new SubmitOwnQuestion(), true);
        }

        private async void HighScores_Clicked(object sender, EventArgs e)
        {
            // The scoreboard always opens for the Movies category in Speed mode, whatever is
            // selected on this page.
            await Navigation.PushAsync(new ScoreboardPage(GameCategoryEnum.Movies, GameModeEnum.Speed), true);
        }
    }
}
