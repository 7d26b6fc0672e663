/*
 * Builds the staging page's whole layout in code: a header with a back button, a tappable
 * top-players scoreboard, a game mode picker with a start button, and an ad banner. The week and
 * all-time scoreboards each pair a medal column with three score labels inside a shimmer. Those
 * labels and shimmers are kept in fields so the rest of the class can fill in names and end the
 * loading effect. Click, tap and selection handlers are attached as each control is created, and
 * both the caption and the scoreboard frame share one tap handler.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Firebase.Database;
using Firebase.Database.Query;
using CyteraTrivia.Services;
using System.ComponentModel;
using Syncfusion.SfProgressBar.XForms;
using ProfanityFilter;
using Syncfusion.SfNavigationDrawer.XForms;
using Xamarin.Essentials;

using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.Shimmer;
using CyteraTrivia.Controls;
using CyteraTrivia.CustomControls;
using Newtonsoft.Json.Linq;

namespace CyteraTrivia
{
    [DesignTimeVisible(false)]
    public partial class StagingPage : ContentPage
    {
        /// <summary>
        /// These fields are assigned only in InitializeComponent, so they stay null until it has
        /// run.
        /// </summary>
        private Button myBackButton;
        private Label headerLabel;
        private SfShimmer LeaderBoardShimmerViewWeek;
        /// <summary>
        /// The week labels start with the text "Name(456)" and stay hidden behind the shimmer
        /// placeholder while it is active.
        /// </summary>
        private Label lblFirstNameAndScoreWeek;
        private Label lblSecondNameAndScoreWeek;
        private Label lblThirdNameAndScoreWeek;
        private SfShimmer LeaderBoardShimmerViewAllTime;
        private Label lblFirstNameAndScoreAllTime;
        private Label lblSecondNameAndScoreAllTime;
        private Label lblThirdNameAndScoreAllTime;
        private SfSegmentedControl GameModePicker;

        /// <summary>
        /// Adds the controls top to bottom into one vertical StackLayout and sets that layout as
        /// the page Content at the end.
        /// </summary>
        private void InitializeComponent()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            BackgroundColor = Color.FromRgb(119, 172, 241);

            var pageLayout = new StackLayout { VerticalOptions = LayoutOptions.Fill };

            // Header with back button and title
            var headerLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                BackgroundColor = Color.FromRgb(119, 172, 241)
            };
            Grid.SetRow(headerLayout, 0);

            myBackButton = new Button
            {
                HeightRequest = 50,
                WidthRequest = 50,
                HorizontalOptions = LayoutOptions.Start,
                FontSize = 20,
                BackgroundColor = Color.Transparent,
                ImageSource = (ImageSource)GetStaticResource("BackButtonIcon")
            };
            myBackButton.Clicked += myBackButton_Clicked;
            headerLayout.Children.Add(myBackButton);

            headerLabel = new Label
            {
                HeightRequest = 50,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            headerLabel.SetDynamicResource(VisualElement.StyleProperty, "AutoSizeFontLrgToMed");
            headerLabel.TextColor = Color.White;
            headerLabel.BackgroundColor = Color.Transparent;
            headerLayout.Children.Add(headerLabel);
            pageLayout.Children.Add(headerLayout);

            // Top players caption
            var topPlayersLayout = new StackLayout { Orientation = StackOrientation.Horizontal };

            var topPlayersLabel = new Label { Text = "Top Players" };
            topPlayersLabel.SetDynamicResource(VisualElement.StyleProperty, "AutoSizeFontMedToSml");
            topPlayersLabel.Margin = new Thickness(10, 0, 0, 0);
            topPlayersLabel.TextColor = Color.White;
            topPlayersLayout.Children.Add(topPlayersLabel);

            var seeMoreLabel = new Label
            {
                Text = "(Tap To See More)",
                TextDecorations = TextDecorations.Underline
            };
            seeMoreLabel.SetDynamicResource(VisualElement.StyleProperty, "AutoSizeFontSmlToMcro");
            seeMoreLabel.HorizontalOptions = LayoutOptions.Start;
            seeMoreLabel.VerticalOptions = LayoutOptions.EndAndExpand;
            seeMoreLabel.TextColor = Color.White;
            var seeMoreTap = new TapGestureRecognizer();
            seeMoreTap.Tapped += Scoreboard_Tapped;
            seeMoreLabel.GestureRecognizers.Add(seeMoreTap);
            topPlayersLayout.Children.Add(seeMoreLabel);
            pageLayout.Children.Add(topPlayersLayout);

            // Scoreboard
            var scoreboardFrame = new CustomShadowFrame
            {
                Padding = new Thickness(2),
                BackgroundColor = Color.FromRgb(119, 172, 241)
            };
            var scoreboardTap = new TapGestureRecognizer();
            scoreboardTap.Tapped += Scoreboard_Tapped;
            scoreboardFrame.GestureRecognizers.Add(scoreboardTap);

            var scoreboardLayout = new StackLayout { BackgroundColor = Color.FromRgb(119, 172, 241) };

            var weekHeaderLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            weekHeaderLayout.Children.Add(CreateHeaderLabel("Week", "AutoSizeFontMedToSml"));
            weekHeaderLayout.Children.Add(CreateHeaderLabel("(last 7 days)", "AutoSizeFontSmlToMcro"));
            scoreboardLayout.Children.Add(new Frame
            {
                BackgroundColor = Color.FromRgba(245, 245, 245, 179),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0),
                Content = weekHeaderLayout
            });

            var weekLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(15, 0, 0, 0)
            };
            weekLayout.Children.Add(CreateMedalColumn());
            lblFirstNameAndScoreWeek = CreateScoreLabel("Name(456)");
            lblSecondNameAndScoreWeek = CreateScoreLabel("Name(456)");
            lblThirdNameAndScoreWeek = CreateScoreLabel("Name(456)");
            LeaderBoardShimmerViewWeek = CreateShimmer(lblFirstNameAndScoreWeek, lblSecondNameAndScoreWeek, lblThirdNameAndScoreWeek);
            weekLayout.Children.Add(LeaderBoardShimmerViewWeek);
            scoreboardLayout.Children.Add(weekLayout);

            var allTimeLabel = CreateHeaderLabel("All Time", "AutoSizeFontMedToSml");
            allTimeLabel.Padding = new Thickness(10, 0, 10, 0);
            scoreboardLayout.Children.Add(new Frame
            {
                BackgroundColor = Color.FromRgba(245, 245, 245, 179),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0),
                Margin = new Thickness(0, 10, 0, 0),
                Content = allTimeLabel
            });

            var allTimeLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(15, 0, 0, 0)
            };
            allTimeLayout.Children.Add(CreateMedalColumn());
            lblFirstNameAndScoreAllTime = CreateScoreLabel("Name(456)");
            lblSecondNameAndScoreAllTime = CreateScoreLabel("Name(456)");
            lblThirdNameAndScoreAllTime = CreateScoreLabel("Name(456)");
            LeaderBoardShimmerViewAllTime = CreateShimmer(lblFirstNameAndScoreAllTime, lblSecondNameAndScoreAllTime, lblThirdNameAndScoreAllTime);
            allTimeLayout.Children.Add(LeaderBoardShimmerViewAllTime);
            scoreboardLayout.Children.Add(allTimeLayout);

            scoreboardFrame.Content = scoreboardLayout;
            pageLayout.Children.Add(new ScrollView { Content = scoreboardFrame });

            // Game mode selection
            var gameModeLayout = new StackLayout { VerticalOptions = LayoutOptions.CenterAndExpand };

            var selectModeLabel = new Label { Text = "Select Game Mode" };
            selectModeLabel.SetDynamicResource(VisualElement.StyleProperty, "AutoSizeFontLrgToMed");
            selectModeLabel.HorizontalOptions = LayoutOptions.CenterAndExpand;
            selectModeLabel.HorizontalTextAlignment = TextAlignment.Center;
            selectModeLabel.TextColor = Color.White;
            selectModeLabel.FontAttributes = FontAttributes.Bold;
            selectModeLabel.Margin = new Thickness(5, 0, 0, 0);
            gameModeLayout.Children.Add(selectModeLabel);

            GameModePicker = new SfSegmentedControl
            {
                SelectionTextColor = Color.White,
                HeightRequest = 80,
                VisibleSegmentsCount = 2
            };
            GameModePicker.SelectionChanged += GameModePicker_SelectionChanged;
            GameModePicker.BorderColor = Color.FromRgb(146, 146, 146);
            GameModePicker.BorderThickness = 2;
            GameModePicker.SelectedIndex = 0;
            GameModePicker.FontSize = 22;
            GameModePicker.FontAttributes = FontAttributes.Bold;
            GameModePicker.FontColor = Color.White;
            GameModePicker.BackgroundColor = Color.Transparent;
            GameModePicker.CornerRadius = 15;
            GameModePicker.Margin = new Thickness(10, 0, 10, 0);
            GameModePicker.SelectionIndicatorSettings = new SelectionIndicatorSettings { Color = Color.DeepSkyBlue };
            gameModeLayout.Children.Add(GameModePicker);

            var startRoundButton = new Button { Text = "Start Round" };
            startRoundButton.Clicked += StartRound_Clicked;
            startRoundButton.Style = (Style)GetStaticResource("AppButtonStyle");
            startRoundButton.Margin = new Thickness(15, 0, 15, 10);
            startRoundButton.TextColor = Color.Gray;
            startRoundButton.HeightRequest = 40;
            startRoundButton.Padding = new Thickness(40, 0, 40, 0);
            gameModeLayout.Children.Add(startRoundButton);
            pageLayout.Children.Add(gameModeLayout);

            // Ad banner
            pageLayout.Children.Add(new AdBannerTrivia
            {
                HeightRequest = 50,
                WidthRequest = 320,
                Size = AdBannerTrivia.Sizes.Standardbanner,
                BackgroundColor = Color.Transparent,
                VerticalOptions = LayoutOptions.EndAndExpand
            });

            Content = pageLayout;
        }

        private static object GetStaticResource(string key)
        {
            // Reads application-level resources, so every key used here must already be defined in
            // the App resources before this page is built.
            return Application.Current.Resources[key];
        }

        private static Label CreateHeaderLabel(string text, string styleKey)
        {
            var label = new Label
            {
                Text = text,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                TextColor = Color.Gray
            };
            // A dynamic resource lets the label pick up the style again if that resource is
            // replaced later.
            label.SetDynamicResource(VisualElement.StyleProperty, styleKey);
            return label;
        }

        private static StackLayout CreateMedalColumn()
        {
            var column = new StackLayout();
            // Rows are added in place order so they line up with the first, second and third score
            // labels placed beside this column.
            column.Children.Add(CreatePlaceRow("1st", "GoldMedalIcon"));
            column.Children.Add(CreatePlaceRow("2nd", "SilverMedalIcon"));
            column.Children.Add(CreatePlaceRow("3rd", "BronzeMedalIcon"));
            return column;
        }

        private static StackLayout CreatePlaceRow(string place, string iconKey)
        {
            var row = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.End
            };

            var placeLabel = new Label { Text = place };
            placeLabel.SetDynamicResource(VisualElement.StyleProperty, "AutoSizeFontSmlToMcro");
            placeLabel.VerticalOptions = LayoutOptions.Center;
            placeLabel.TextColor = Color.Black;
            row.Children.Add(placeLabel);

            row.Children.Add(new Image
            {
                Source = (ImageSource)GetStaticResource(iconKey),
                WidthRequest = 15
            });
            return row;
        }

        private static Label CreateScoreLabel(string text)
        {
            var label = new Label
            {
                Text = text,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                TextColor = Color.Black,
                VerticalTextAlignment = TextAlignment.Center
            };
            label.SetDynamicResource(VisualElement.StyleProperty, "AutoSizeFontSmlToMcro");
            return label;
        }

        /// <summary>
        /// The shimmer starts active, so it shows the placeholder CustomView instead of the given
        /// labels until IsActive is turned off.
        /// </summary>
        private static SfShimmer CreateShimmer(Label first, Label second, Label third)
        {
            var content = new StackLayout();
            content.Children.Add(first);
            content.Children.Add(second);
            content.Children.Add(third);

            var placeholder = new StackLayout();
            // Adds one placeholder per place, matching the three real labels.
            for (int i = 0; i < 3; i++)
            {
                placeholder.Children.Add(CreateScoreLabel("Retrieving Name"));
            }

            return new SfShimmer
            {
                IsActive = true,
                AnimationDuration = 1000,
                Content = content,
                CustomView = placeholder
            };
        }
    }
}
