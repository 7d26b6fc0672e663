/*
 * Shows a trivia leaderboard for a chosen game category, game mode and time frame. The page keeps
 * the three current selections in fields. On each appearance it fills three segmented controls
 * with the enum descriptions and selects the current values, then loads the top scores from the
 * Firebase service into a grid. Changing any control updates its field and reloads the grid.
 * PageLoading suppresses reloads while the constructor runs.
 */
using CyteraTrivia.ExtentionMethods;
using CyteraTrivia.Enums;
using CyteraTrivia.Models;
using CyteraTrivia.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using System.Linq;
using Syncfusion.XForms.Buttons;
using Xamarin.Forms.Xaml;

namespace CyteraTrivia
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ScoreboardPage: ContentPage
    {
        private GameModeEnum GameMode;
        private GameCategoryEnum GameCategory;
        /// <summary>
        /// Never set in the constructor, so it holds the enum's default value until the time frame
        /// control changes it.
        /// </summary>
        private TimeFrameEnum TimeFrame;
        FirebaseService firebaseService = new FirebaseService();
        /// <summary>
        /// True only while the constructor runs, so selection events raised during XAML
        /// initialisation do not start a load.
        /// </summary>
        private bool PageLoading;
        public ScoreboardPage (GameCategoryEnum selectedGameCategory, GameModeEnum gameMode)
		{
            PageLoading = true;
            GameMode = gameMode;
            GameCategory = selectedGameCategory;
            InitializeComponent ();
            headerLabel.Text = "Leaderboards";
            PageLoading = false;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            PopulatePickers();
            LoadTop();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            try
            {
                if (DisplayPopUp.PopUpIsOpen)
                {
                    // Finds the popup by a ClassId equal to the DisplayPopUp type name; the cast
                    // throws if the page content is not an AbsoluteLayout, which the catch below
                    // absorbs.
                    View myView = ((AbsoluteLayout)this.Content).Children.Where(w => w.ClassId == typeof(DisplayPopUp).Name).FirstOrDefault();
                    if (myView != null)
                    {
                        ((AbsoluteLayout)this.Content).Children.Remove(myView);
                    }
                    DisplayPopUp.SetDefaultResultsFrorAllTCS();
                }
            }
            catch (Exception ex)
            {
                // Any failure here is only reported as an analytics event, so leaving the page
                // never throws.
                Microsoft.AppCenter.Analytics.Analytics.TrackEvent("OnDisappearingCrashedScoreBoard");
            }
        }

        /// <summary>
        /// Shows the shimmer, fetches the scores, then rebuilds the grid, which is cleared only
        /// after the fetch returns. It returns true once done; if the fetch throws, the shimmer
        /// stays active.
        /// </summary>
        public async Task<bool> LoadTop()
        {
            LeaderBoardShimmerView.IsActive = true;

            List<TopBaseModel> topScores = await this.firebaseService.GetTopScoresByTimeFrameAsync(GameCategory, GameMode, TimeFrame);

            this.TopGrid.Children.Clear();
            // Speed scores use a plain number, so 12.34 shows as "12.3". Other modes use percent
            // format, so 0.85 shows as about "85.00 %", depending on culture.
            string scoreFormat = GameMode == GameModeEnum.Speed ? "###0.0" : "P";
            foreach (TopBaseModel topScore in topScores)
            {
                // Each score fills one grid row, starting at row 1. Column 0 holds the position
                // plus one passed to DisplayWithSuffix, column 1 the name and column 2 the
                // formatted score.
                this.TopGrid.Children.Add(new Label { TextColor = Color.White, Text = (topScores.IndexOf(topScore) + 1).DisplayWithSuffix(), HorizontalTextAlignment = TextAlignment.Center, HorizontalOptions = LayoutOptions.CenterAndExpand }, 0, (topScores.IndexOf(topScore) + 1));
                this.TopGrid.Children.Add(new Label { TextColor = Color.White, Text = topScore.Name, HorizontalTextAlignment = TextAlignment.Center, HorizontalOptions = LayoutOptions.CenterAndExpand }, 1, (topScores.IndexOf(topScore) + 1));
                this.TopGrid.Children.Add(new Label { TextColor = Color.White, Text = topScore.Score.ToString(scoreFormat), HorizontalTextAlignment = TextAlignment.Center, HorizontalOptions = LayoutOptions.CenterAndExpand }, 2, (topScores.IndexOf(topScore) + 1));
            }

            LeaderBoardShimmerView.IsActive = false;
            return true;
        }

        private async void myBackButton_Clicked(object sender, EventArgs e)
        {
            this.OnBackButtonPressed();
            await Navigation.PopAsync();
        }

        private async void GameModePicker_SelectionChanged(object sender, Syncfusion.XForms.Buttons.SelectionChangedEventArgs e)
        {
            SfSegmentedControl control = (SfSegmentedControl)sender;
            // The cast treats the selected index as the enum value, so the item order in
            // PopulatePickers must match the enum's numeric order; the same holds for the other
            // two controls.
            GameMode = (GameModeEnum)control.SelectedIndex;
            if (!PageLoading)
                await LoadTop();
        }

        private async void GameCategoryPicker_SelectionChanged(object sender, Syncfusion.XForms.Buttons.SelectionChangedEventArgs e)
        {
            SfSegmentedControl control = (SfSegmentedControl)sender;
            GameCategory = (GameCategoryEnum)control.SelectedIndex;
            if (!PageLoading)
                await LoadTop();
        }

        private async void TimeFramePicker_SelectionChanged(object sender, Syncfusion.XForms.Buttons.SelectionChangedEventArgs e)
        {
            SfSegmentedControl control = (SfSegmentedControl)sender;
            TimeFrame = (TimeFrameEnum)control.SelectedIndex;
            if (!PageLoading)
                await LoadTop();
        }

        private void PopulatePickers()
        {
            var modes = new ObservableCollection<string>{
                                                        GameModeEnum.Speed.GetDescription(),
                                                        GameModeEnum.Accuracy.GetDescription()
                                                        };

            GameModePicker.ItemsSource = modes;
            // IndexOf returns -1 if the current value's description is not in the list.
            GameModePicker.SelectedIndex = modes.IndexOf(GameMode.GetDescription());

            var categories = new ObservableCollection<string>{
                                                              GameCategoryEnum.Movies.GetDescription(),
                                                              GameCategoryEnum.Parks.GetDescription() ,
                                                              GameCategoryEnum.AllCategories.GetDescription(),
                                                              };
            GameCategoryPicker.ItemsSource = categories;
            GameCategoryPicker.SelectedIndex = categories.IndexOf(GameCategory.GetDescription());

            var timeFrames = new ObservableCollection<string> { TimeFrameEnum.Week.GetDescription(), TimeFrameEnum.Month.GetDescription(), TimeFrameEnum.AllTime.GetDescription() };
            TimeFramePicker.ItemsSource = timeFrames;
            TimeFramePicker.SelectedIndex = timeFrames.IndexOf(TimeFrame.GetDescription());
        }
    }
}
