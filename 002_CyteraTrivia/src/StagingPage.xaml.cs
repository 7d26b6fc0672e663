/*
 * Lets the player pick a game mode for the chosen category, shows the top three all-time and
 * weekly scores, and opens the game or the scoreboard. The constructor stores the category, sets
 * the header and fills the mode picker, with a loading flag that keeps a selection change during
 * setup from starting a leaderboard load. Appearing and each mode change call LoadTop3. LoadTop3
 * makes one base fetch, then hands its list to two further fetches, one per time frame. Leaving
 * the page removes any open popup.
 */
using CyteraTrivia.Enums;
using CyteraTrivia.ExtentionMethods;
using CyteraTrivia.Models;
using CyteraTrivia.Services;
using Microsoft.AppCenter.Analytics;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyteraTrivia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StagingPage : ContentPage
    {
        FirebaseService firebaseService = new FirebaseService();
        /// <summary>
        /// Holds the enum's default until the picker raises SelectionChanged.
        /// </summary>
        private GameModeEnum GameMode;
        private GameCategoryEnum GameCategory;
        /// <summary>
        /// True only while the constructor runs, so a SelectionChanged fired while the picker is
        /// being filled does not start LoadTop3.
        /// </summary>
        private bool pageCurrentlyLoading = false;

        public StagingPage(GameCategoryEnum selectedGameCategory)
        {
            pageCurrentlyLoading = true;
            InitializeComponent();
            GameCategory = selectedGameCategory;
            SetPageTitle();

            ObservableCollection<string> picks = new ObservableCollection<string> { GameModeEnum.Speed.GetDescription(), GameModeEnum.Accuracy.GetDescription() };
            GameModePicker.ItemsSource = picks;

            pageCurrentlyLoading = false;
        }

        /// <summary>
        /// Runs on every appearance, including a return from a round, so the leaderboard refreshes;
        /// the load is started without being awaited.
        /// </summary>
        protected override async void OnAppearing()
        {
            LoadTop3();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            try
            {
                if (DisplayPopUp.PopUpIsOpen == true)
                {
                    // Finds the popup by a ClassId equal to "DisplayPopUp"; if Content is not an
                    // AbsoluteLayout, the cast throws and the catch below records it.
                    var dpop = ((AbsoluteLayout)this.Content).Children.Where(w => w.ClassId == nameof(DisplayPopUp)).FirstOrDefault();
                    if (dpop != null)
                    {
                        ((AbsoluteLayout)this.Content).Children.Remove(dpop);
                    }

                    DisplayPopUp.SetDefaultResultsFrorAllTCS();
                }
            }
            catch (Exception)
            {
                Analytics.TrackEvent("OnDisappearingCrashedStagingPage");
            }
        }

        private void SetPageTitle()
        {
            switch (GameCategory)
            {
                case GameCategoryEnum.Movies:
                    headerLabel.Text = "Cytera Movies";
                    break;
                case GameCategoryEnum.Parks:
                    headerLabel.Text = "Cytera World Parks";
                    break;
                case GameCategoryEnum.AllCategories:
                    headerLabel.Text = "All Categories";
                    break;
            }
        }

        private void GameModePicker_SelectionChanged(object sender, Syncfusion.XForms.Buttons.SelectionChangedEventArgs e)
        {
            var pick = (Syncfusion.XForms.Buttons.SfSegmentedControl)sender;
            // The segment index is cast to the enum, so the picker order (Speed at 0, Accuracy at
            // 1) must match the enum's numeric values.
            this.GameMode = (GameModeEnum)pick.SelectedIndex;

            if (pageCurrentlyLoading == false)
            {
                LoadTop3();
            }
        }

        public async Task<bool> LoadTop3()
        {
            LeaderBoardShimmerViewWeek.IsActive = true;
            LeaderBoardShimmerViewAllTime.IsActive = true;

            // Base all-time fetch with a count of 0 and no prior list; its result is passed to
            // both top-three calls below.
            List<TopBaseModel> topScores = await firebaseService.GetTopScoresByTimeFrameAsync(GameCategory, GameMode, TimeFrameEnum.AllTime, 0, null);

            // Speed scores show one decimal (12.34 gives "12.3"); other modes use percent ("P"),
            // so 0.875 shows as about 87.50 % depending on culture.
            string scoreFormat = "";
            if (GameMode == GameModeEnum.Speed)
            {
                scoreFormat = "###0.0";
            }
            else
            {
                scoreFormat = "P";
            }

            List<TopBaseModel> topAllTimeScores = await firebaseService.GetTopScoresByTimeFrameAsync(GameCategory, GameMode, TimeFrameEnum.AllTime, 3, topScores);
            // Indexes 0 to 2 directly, so each returned list must hold at least three entries.
            lblFirstNameAndScoreAllTime.Text = topAllTimeScores[0].Name + "(" + topAllTimeScores[0].Score.ToString(scoreFormat) + ")";
            lblSecondNameAndScoreAllTime.Text = topAllTimeScores[1].Name + "(" + topAllTimeScores[1].Score.ToString(scoreFormat) + ")";
            lblThirdNameAndScoreAllTime.Text = topAllTimeScores[2].Name + "(" + topAllTimeScores[2].Score.ToString(scoreFormat) + ")";

            // Stops the all-time shimmer before the weekly fetch, so each section appears as soon
            // as its own data arrives.
            LeaderBoardShimmerViewAllTime.IsActive = false;

            List<TopBaseModel> topWeekScores = await firebaseService.GetTopScoresByTimeFrameAsync(GameCategory, GameMode, TimeFrameEnum.Week, 3, topScores);
            lblFirstNameAndScoreWeek.Text = topWeekScores[0].Name + "(" + topWeekScores[0].Score.ToString(scoreFormat) + ")";
            lblSecondNameAndScoreWeek.Text = topWeekScores[1].Name + "(" + topWeekScores[1].Score.ToString(scoreFormat) + ")";
            lblThirdNameAndScoreWeek.Text = topWeekScores[2].Name + "(" + topWeekScores[2].Score.ToString(scoreFormat) + ")";

            LeaderBoardShimmerViewWeek.IsActive = false;
            
            return true;
        }

        private void myBackButton_Clicked(object sender, EventArgs e)
        {
            OnBackButtonPressed();
            Navigation.PopAsync(true);
        }

        private async void StartRound_Clicked(object sender, EventArgs e)
        {
            // Starts a round with the current category and mode, which the mode picker may have
            // changed.
            await Navigation.PushAsync(new TelvarenThemePage(GameCategory, GameMode), true);
        }

        private async void Scoreboard_Tapped(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new ScoreboardPage(GameCategory, GameMode), true);
        }
    }
}
