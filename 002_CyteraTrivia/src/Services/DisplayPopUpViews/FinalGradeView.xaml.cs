/*
 * Shows the end-of-round result popup: it fills in the correct-answer count and the grade, then
 * animates the frame into view. The player can type a name, which is cut down to letters and
 * spaces as it is typed and cleared of detected profanities when the field loses focus. Either
 * button first tries to save a top score under that name to Firebase and then calls the matching
 * callback, without waiting for the save to finish.
 */
using CyteraTrivia.Enums;
using CyteraTrivia.Models;
using ProfanityFilter.Interfaces;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyteraTrivia.Services.DisplayPopUpViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FinalGradeView : ContentView
    {
        /// <summary>
        /// Both callbacks are invoked with no null check, so the caller must assign them before
        /// either button can be pressed.
        /// </summary>
        public Action PlayAgain;
        public Action ReturnToMenu;
        FirebaseService FirebaseHelper = new FirebaseService();
        CurrentRoundModel CurrentRound;

        /// <summary>
        /// Kept so the saved top score uses the same grade that the popup shows.
        /// </summary>
        public double FinalGrade;
        public FinalGradeView(double finalGrade, CurrentRoundModel currentRound)
        {
            InitializeComponent();

            CurrentRound = currentRound;
            FinalGrade = finalGrade;
            lblCorrectTotal.Text = $"({CurrentRound.CorrectCount}/{CurrentRound.QuestionsCount}) Correct";
            // The Speed mode shows the grade as points with one decimal, e.g. 85 gives "85.0"; any
            // other mode treats it as a fraction, so 0.85 gives "85.00 %".
            lblFinalScore.Text = (CurrentRound.GameMode == GameModeEnum.Speed) ? finalGrade.ToString("###0.0") : finalGrade.ToString("P");

            // The frame is shrunk to 0.1 and made transparent at once before it becomes visible,
            // then grows and fades in together over 200 ms; the work is posted to the main thread
            // because it touches the view.
            Task scaleAnimation = new Task(() => { MainThread.BeginInvokeOnMainThread(async () => {
                await FinalGradeFrame.ScaleTo(.1, 1);
                await FinalGradeFrame.FadeTo(0,0);
                FinalGradeFrame.IsVisible = true;
                await Task.WhenAll(FinalGradeFrame.FadeTo(1, 200, Easing.CubicIn), FinalGradeFrame.ScaleTo(1, 200));
            }); });
            scaleAnimation.Start();
        }

        void btnReturnToMenu_Clicked(System.Object sender, System.EventArgs e)
        {
            AddHighScoreIfNameEntered();
            ReturnToMenu.Invoke();
        }
        void btnPlayAgain_Clicked(System.Object sender, System.EventArgs e)
        {
            AddHighScoreIfNameEntered();
            PlayAgain.Invoke(); 
        }
        public async void AddHighScoreIfNameEntered()
        {
            // An empty or whitespace-only name skips the save entirely.
            if (!string.IsNullOrWhiteSpace(entryHighScoreName.Text))
            {
                TopBaseModel newTopScore = new TopBaseModel()
                {
                    DateTicksUtc = DateTime.UtcNow.Ticks,
                    Name = entryHighScoreName.Text,
                    Score = FinalGrade,
                    GameCategory = CurrentRound.GameCategory,
                    GameMode = CurrentRound.GameMode
                };
                // A failed save is reported to App Center and swallowed, so leaving the popup
                // still goes ahead.
                try
                {
                    await FirebaseHelper.AddTopScore(newTopScore);
                }
                catch (Exception ex)
                {
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                }
            }
        }

        void entryHighScoreName_Unfocused(System.Object sender, Xamarin.Forms.FocusEventArgs e)
        {
            var entry = (Entry)sender;
            var filter = new ProfanityFilter.ProfanityFilter();
            var badWords = filter.DetectAllProfanities(entry.Text);
            var userText = entry.Text;
            // Each replace lowercases the whole name and removes every occurrence of the word, so
            // a name with a detected word comes back lowercase, while a clean name keeps its case.
            foreach (var s in badWords)
            {
                userText = userText.ToLower().Replace(s, "");
            }
            entryHighScoreName.Text = userText;
        }

        void entryHighScoreName_TextChanged(System.Object sender, Xamarin.Forms.TextChangedEventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(e.NewTextValue))
            {
                string s = e.NewTextValue;
                // Every character that is not a letter or a space is removed, so "Al1ce!" becomes
                // "Alce".
                foreach (char c in s)
                {
                    if (!(char.IsLetter(c) || c == ' '))
                    {
                        while (s.IndexOf(c) >= 0)
                        {
                            s = s.Remove(s.IndexOf(c), 1);
                        }

                    }
                }
                entryHighScoreName.Text = s;
            }
        }
    }
}
