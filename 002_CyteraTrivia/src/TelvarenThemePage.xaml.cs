/*
 * A Xamarin.Forms page that runs one trivia round. The constructor asks QuestionsService for 20
 * questions in the chosen category, and OnAppearing shows the first one. LoadNextQuestion binds
 * the question at CurrentQuestionIndex and shuffles its choices onto up to four buttons; in Speed
 * mode it also starts a 100 ms timer that drains the question's Points. A choice tap (Speed) or
 * the submit button (Accuracy) leads to GradeAnswer, which shows a correct or wrong popup. When
 * that popup closes, CorrectWrongPopupClosing updates the score and then either advances to the
 * next question or shows the final grade, which may be followed by an interstitial ad and a
 * restart.
 */
using CyteraTrivia.Enums;
using CyteraTrivia.ExtentionMethods;
using CyteraTrivia.Interfaces;
using CyteraTrivia.Questions;
using CyteraTrivia.Services;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CyteraTrivia.Models;
using CyteraTrivia.Questions.Models;

namespace CyteraTrivia
{
    public partial class TelvarenThemePage : ContentPage
    {
        /// <summary>
        /// Set by a one-shot timer after the first appearance, only when AppSettings.FullApp is
        /// false; ShowInterstitialAd reads its IsLoaded and calls it.
        /// </summary>
        IInterstitialAd interstitialAd;
        public CurrentRoundModel CurrentRound = new CurrentRoundModel();
        /// <summary>
        /// Zero-based position in CurrentRound.CurrentQuestionList of the question on screen.
        /// CorrectWrongPopupClosing advances it and ShowFinalGrade sets it back to 0.
        /// </summary>
        public int CurrentQuestionIndex;
        /// <summary>
        /// Set when the player chose to play again and an ad was shown, so the restart runs in the
        /// next OnAppearing and not while the ad is up.
        /// </summary>
        private bool RestartGame = false;
        /// <summary>
        /// True only from construction until the end of the first OnAppearing, so the first
        /// question and the ad are loaded once and not on every return to the page.
        /// </summary>
        private bool PageLoading = false;
        /// <summary>
        /// With 20 questions, index 19 gives 19 &gt;= 19, so that question is last. With an empty
        /// list, Count - 1 is -1 and index 0 already counts as last.
        /// </summary>
        private bool LastQuestion { get => CurrentQuestionIndex >= CurrentRound.CurrentQuestionList.Count - 1; }
        /// <summary>
        /// The question list is built before InitializeComponent, and the header and total labels
        /// are filled after it, once the XAML controls exist.
        /// </summary>
        public TelvarenThemePage(GameCategoryEnum selectedGameCategory, GameModeEnum gameMode)
        {
            RestartGame = false;
            PageLoading = true;

            CurrentRound.GameMode = gameMode;
            CurrentRound.GameCategory = selectedGameCategory;
            var properties = new Dictionary<string, string>
                {
                    { "GameMode-Category", gameMode.GetDescription() + " - " + selectedGameCategory.GetDescription() }
                };
            Analytics.TrackEvent("Start Game", properties);

            SetQuestionsForCategory(CurrentRound.GameCategory);

            InitializeComponent();

            // Compact layout: smaller named font sizes, 20-unit button heights and 1-unit vertical
            // margins so that four choices and the submit button fit.
            if (AppSettings.IsSmallScreen || AppSettings.ShrinkDisplay)
            {
                lblQuesText.FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label));
                lblCurrentQuestionNumber.FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label));
                lblTotalQuestionsSlash.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
                lblTotalQuestions.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));

                lblQuestion.FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label));
                btnChoice1.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
                btnChoice1.HeightRequest = 20;
                btnChoice1.Margin = new Thickness(0, 1, 0, 1);
                btnChoice2.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
                btnChoice2.HeightRequest = 20;
                btnChoice2.Margin = new Thickness(0, 1, 0, 1);
                btnChoice3.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
                btnChoice3.HeightRequest = 20;
                btnChoice3.Margin = new Thickness(0, 1, 0, 1);
                btnChoice4.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
                btnChoice4.HeightRequest = 20;
                btnChoice4.Margin = new Thickness(0, 1, 0, 1);
                submitButton.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
                submitButton.HeightRequest = 20;
            }

            headerLabel.Text = CurrentRound.GameCategory.GetDescription();
            // QuestionsCount holds the number of questions actually returned, which may differ
            // from the 20 that were requested.
            lblTotalQuestions.Text = CurrentRound.QuestionsCount.ToString();
        }

        #region Page events
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The countdown bar only means something in Speed mode, so it is hidden in Accuracy
            // mode.
            progressBar.IsVisible = CurrentRound.GameMode == GameModeEnum.Speed;

            // The restart flag is checked before PageLoading, so a return from the ad starts a new
            // round instead of loading a question again.
            if (RestartGame)
            {
                RestartGame = false;
                ShuffleAndRestartGame();
            }
            else if(PageLoading)
            {
                LoadNextQuestion();

                if (!AppSettings.FullApp)
                {
                    // Returning false stops the timer after its single firing, so the ad is
                    // requested once, 1000 ms after the page first appears.
                    Device.StartTimer(new TimeSpan(0, 0, 0, 0, 1000), () =>
                    {
                        interstitialAd = DependencyService.Get<IInterstitialAd>();
                        interstitialAd.InitializeInterstitialAd(AdTypeEnum.EndOfTriviaRound);
                        return false;
                    });
                }
            }

            PageLoading = false;
        }
        /// <summary>
        /// Removes an open DisplayPopUp from the root AbsoluteLayout, found by a ClassId equal to
        /// the type name, and calls SetDefaultResultsFrorAllTCS before the page goes away. Any
        /// error is sent to App Center and not rethrown.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            try
            {
                if (DisplayPopUp.PopUpIsOpen)
                {
                    var popup = (Content as AbsoluteLayout).Children.Where(w => w.ClassId == typeof(DisplayPopUp).Name).FirstOrDefault();

                    if (popup != null)
                    {
                        (Content as AbsoluteLayout).Children.Remove(popup);
                    }

                    DisplayPopUp.SetDefaultResultsFrorAllTCS();
                }
            }
            catch (Exception ex)
            {
                Analytics.TrackEvent("OnDisappearingCrashedTelvarenTheme");
                Crashes.TrackError(ex);
            }
        }
        /// <summary>
        /// While a popup is open, returning false leaves the press to default back handling.
        /// Otherwise it returns true at once so the page stays, then pops it only if the player
        /// confirms quitting.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if(DisplayPopUp.PopUpIsOpen)
            {
                return false;
            }

            Device.BeginInvokeOnMainThread(async () =>
            {
                if (await DisplayPopUp.ConfirmQuitRound(Content as AbsoluteLayout))
                {
                    base.OnBackButtonPressed();
                    await Navigation.PopAsync();
                }
            });
            return true;
        }
        /// <summary>
        /// On-screen back button: the same confirm-then-pop flow as the hardware button, but it
        /// does nothing while a popup is open.
        /// </summary>
        private void myBackButton_Clicked(object sender, EventArgs e)
        {
            if(DisplayPopUp.PopUpIsOpen)
            {
                return;
            }

            Device.BeginInvokeOnMainThread(async () =>
            {
                if (await DisplayPopUp.ConfirmQuitRound(Content as AbsoluteLayout))
                {
                    base.OnBackButtonPressed();
                    await Navigation.PopAsync();
                }
            });
        }
        #endregion
        #region Interstial Ad
        /// <summary>
        /// Polls IsLoaded every 500 ms while count is at most 10, about 5.5 s at most. When count
        /// reaches 10 it requests a fresh ad and returns false; it returns true only after
        /// StartInterstitialAd has completed.
        /// </summary>
        public async Task<bool> ShowInterstitialAd()
        {
            if (!interstitialAd.IsLoaded)
            {
                interstitialAd.InitializeInterstitialAd(AdTypeEnum.EndOfTriviaRound);
            }

            int timeoutLimit = 10;
            int count = 0;
            while (!interstitialAd.IsLoaded && !(count > timeoutLimit))
            {
                await Task.Delay(500);
                count++;
            }

            if (count >= timeoutLimit)
            {
                interstitialAd.InitializeInterstitialAd(AdTypeEnum.EndOfTriviaRound);
                return false;
            }

            await interstitialAd.StartInterstitialAd();
            return true;
        }
        #endregion
        #region Set Question/Screen Up
        /// <summary>
        /// Replaces the whole question list, so each restart gets a new set from the service;
        /// QuestionsCount follows the returned list's size.
        /// </summary>
        public void SetQuestionsForCategory(GameCategoryEnum selectedCategory)
        {
            int questionsPerRound = 20;
            QuestionsService service = new QuestionsService();
            CurrentRound.CurrentQuestionList = service.GetNewRoundQuestions(selectedCategory, questionsPerRound);

            CurrentRound.QuestionsCount = CurrentRound.CurrentQuestionList.Count;
        }
        /// <summary>
        /// Reads CurrentQuestionList at CurrentQuestionIndex, so callers must keep the index within
        /// the list. The question is also set as BindingContext, so XAML bindings follow the
        /// current question.
        /// </summary>
        public void LoadNextQuestion()
        {
            CurrentRound.CurrentQuestion = CurrentRound.CurrentQuestionList[CurrentQuestionIndex];
            lblQuestion.Text = CurrentRound.CurrentQuestion.Question;
            CurrentRound.CurrentQuestion.AlreadyUsed = true;

            BindingContext = CurrentRound.CurrentQuestion;

            SetImageIfOneExistsForQuestion();

            // Accuracy mode clears the previous answer's highlight. In Speed mode the colours are
            // set by the 3-2-1 starter instead.
            if(CurrentRound.GameMode == GameModeEnum.Accuracy)
            {
                ResetButtonsToNoneSelected();
            }

            SetupChoiceButtonsForNextQuestion();

            if(CurrentRound.GameMode == GameModeEnum.Speed)
            {
                StartSpeedCountdownPointIndicator();
            }
        }
        /// <summary>
        /// The image is an embedded resource named
        /// "CyteraTrivia.Questions.Images.&lt;QuestionImage&gt;.jpg", loaded from the assembly that
        /// holds this page.
        /// </summary>
        private void SetImageIfOneExistsForQuestion()
        {
            if (!String.IsNullOrWhiteSpace(CurrentRound.CurrentQuestion.QuestionImage))
            {
                questionImage.Source = ImageSource.FromResource("CyteraTrivia.Questions.Images." + CurrentRound.CurrentQuestion.QuestionImage + ".jpg", typeof(TelvarenThemePage));
                questionImage.IsVisible = true;
            }
            else
            {
                questionImage.IsVisible = false;
            }
        }
        #endregion
        #region Speed Round countdown 30 seconds with point indicator
        /// <summary>
        /// The 3-2-1 intro only plays before any question has been answered. Each 100 ms tick takes
        /// 0.1 off Points, so 30 points last about 300 ticks, or 30 seconds.
        /// </summary>
        private async void StartSpeedCountdownPointIndicator()
        {
            if (CurrentRound.QuestionsAnsweredCount == 0)
            {
                await Start321GameStarter();
            }            

            Device.StartTimer(TimeSpan.FromMilliseconds(100), () =>
            {
                // An answer was chosen, and ChoiceSelected has already queued grading, so the
                // timer just ends.
                if (!String.IsNullOrWhiteSpace(CurrentRound.CurrentQuestion.SelectedChoice))
                {
                    return false; //<--Answer chosen cancel timer indicator
                }

                if (CurrentRound.CurrentQuestion.Points > 0)
                {
                    CurrentRound.CurrentQuestion.Points -= .1;
                    progressBar.Progress = CurrentRound.CurrentQuestion.Points;
                    progressBarLabel.Text = CurrentRound.CurrentQuestion.Points.ToString("00.0");

                    // The bar's colour steps down at Points above 23, above 15, above 8, and at 8
                    // or below.
                    if (CurrentRound.CurrentQuestion.Points > 23)
                    {
                        progressBar.ProgressColor = Color.FromHex("#2f7ecc");
                    }
                    else if (CurrentRound.CurrentQuestion.Points > 15)
                    {
                        progressBar.ProgressColor = Color.FromHex("#00bdaf");
                    }
                    else if (CurrentRound.CurrentQuestion.Points > 8)
                    {
                        progressBar.ProgressColor = Color.FromHex("#fbb78a");
                    }
                    else
                    {
                        progressBar.ProgressColor = Color.FromHex("#e9648e");
                    }
                    
                    // Keeps ticking only while no choice has been made.
                    return String.IsNullOrWhiteSpace(CurrentRound.CurrentQuestion.SelectedChoice);
                }
                
                // Time ran out. With no SelectedChoice, GradeAnswer compares against null and
                // shows the wrong-answer popup.
                Device.BeginInvokeOnMainThread(() => {
                   GradeAnswer();
                });

                return false;
            });
        }
        /// <summary>
        /// Sets the bar to 30 and hides the question text, the image and the choice text
        /// (transparent text on AliceBlue). It then fades 3, 2 and 1 over about 3.2 s before
        /// restoring the colours and any image.
        /// </summary>
        private async Task Start321GameStarter()
        {
            progressBar.Progress = 30;
            progressBarLabel.Text = "30.0";

            SetButtonTextColorAndBackgrounColor(Color.AliceBlue, Color.Transparent);
            lblQuestion.TextColor = Color.Transparent;
            questionImage.IsVisible = false;
            lblGameStartCounter.IsVisible = true;

            lblGameStartCounter.Text = "3";
            await lblGameStartCounter.FadeTo(1, 0);
            await lblGameStartCounter.FadeTo(0, 1200);
            lblGameStartCounter.Text = "2";
            await lblGameStartCounter.FadeTo(1, 0);
            await lblGameStartCounter.FadeTo(0, 1000);
            lblGameStartCounter.Text = "1";
            await lblGameStartCounter.FadeTo(1, 0);
            await lblGameStartCounter.FadeTo(0, 1000);
            lblGameStartCounter.IsVisible = false;
            
            SetButtonTextColorAndBackgrounColor(Color.AliceBlue, Color.FromHex("#23395d"));
            lblQuestion.TextColor = Color.FromHex("#23395d");

            if (!String.IsNullOrWhiteSpace(CurrentRound.CurrentQuestion.QuestionImage))
            {
                questionImage.IsVisible = true;
            }
        }
        /// <summary>
        /// Only buttons backed by a choice are recoloured; SetupChoiceButtonsForNextQuestion hides
        /// the rest.
        /// </summary>
        private void SetButtonTextColorAndBackgrounColor(Color buttonColor, Color textColor)
        {
            if(CurrentRound.CurrentQuestion.Choices.Count >= 1)
            {
                btnChoice1.BackgroundColor = buttonColor;
                btnChoice1.TextColor = textColor;
            }
            if (CurrentRound.CurrentQuestion.Choices.Count >= 2)
            {
                btnChoice2.BackgroundColor = buttonColor;
                btnChoice2.TextColor = textColor;
            }
            if (CurrentRound.CurrentQuestion.Choices.Count >= 3)
            {
                btnChoice3.BackgroundColor = buttonColor;
                btnChoice3.TextColor = textColor;
            }
            if (CurrentRound.CurrentQuestion.Choices.Count >= 4)
            {
                btnChoice4.BackgroundColor = buttonColor;
                btnChoice4.TextColor = textColor;
            }
        }
        #endregion
        #region Bind Choices to buttons and Handle User choice
        /// <summary>
        /// Shuffles Choices in place each time a question is shown, so the correct answer's button
        /// position changes. At most four choices are shown, and buttons beyond Choices.Count are
        /// hidden.
        /// </summary>
        private void SetupChoiceButtonsForNextQuestion()
        {
            CurrentRound.CurrentQuestion.Choices.ShuffleList();

            if (CurrentRound.CurrentQuestion.Choices.Count >= 1)
            {
                btnChoice1.Text = CurrentRound.CurrentQuestion.Choices[0].Name;
                btnChoice1.IsVisible = true;
            }
            else
            {
                btnChoice1.IsVisible = false;
            }

            if (CurrentRound.CurrentQuestion.Choices.Count >= 2)
            {
                btnChoice2.Text = CurrentRound.CurrentQuestion.Choices[1].Name;
                btnChoice2.IsVisible = true;
            }
            else
            {
                btnChoice2.IsVisible = false;
            }

            if (CurrentRound.CurrentQuestion.Choices.Count >= 3)
            {
                btnChoice3.Text = CurrentRound.CurrentQuestion.Choices[2].Name;
                btnChoice3.IsVisible = true;
            }
            else
            {
                btnChoice3.IsVisible = false;
            }

            if (CurrentRound.CurrentQuestion.Choices.Count >= 4)
            {
                btnChoice4.Text = CurrentRound.CurrentQuestion.Choices[3].Name;
                btnChoice4.IsVisible = true;
            }
            else
            {
                btnChoice4.IsVisible = false;
            }
            // A zero-length fade hides the submit button until a choice is made in Accuracy mode.
            submitButton.FadeTo(0, 0);
        }
        /// <summary>
        /// Starts a task that only queues GradeAnswer onto the main thread; the task is not
        /// awaited.
        /// </summary>
        private void btnSubmit_Clicked(object sender, EventArgs e)
        {
            var task = Task.Factory.StartNew(async () =>
            {
                Device.BeginInvokeOnMainThread(() => { 
                    GradeAnswer();
                });
            });
        }
        #endregion
        #region Grade Answer
        /// <summary>
        /// Ignored while a popup is open, so a timer expiry and a tap cannot grade the same
        /// question twice. Both sides are trimmed and compared with OrdinalIgnoreCase, so " Paris "
        /// matches "paris"; a null SelectedChoice counts as wrong. Exceptions go to App Center.
        /// </summary>
        public void GradeAnswer()
        {
            if (DisplayPopUp.PopUpIsOpen)
                return;

            try
            {
                if (CurrentRound.CurrentQuestion.CorrectAnswer.Trim().Equals(CurrentRound.CurrentQuestion?.SelectedChoice?.Trim(), StringComparison.OrdinalIgnoreCase))
                {
                    ShowCorrectAnswerPopup();
                }
                else
                {
                    ShowWrongAnswerPopup();
                }
            }
            catch (Exception ex)
            {
                var properties = new Dictionary<string, string>
                    {
                       { "error", ex.ToString() }
                    };
                Analytics.TrackEvent("ERROR in GradeAnswer", properties);
                Crashes.TrackError(ex);
            }
        }
        /// <summary>
        /// AnsweredCorrect is tri-state: null means not yet answered. The shown number is answered
        /// + 1, capped at the total: with 20 of 20 answered it shows 20, not 21.
        /// </summary>
        private void UpdateScorePanel()
        {
            CurrentRound.CorrectCount = CurrentRound.CurrentQuestionList.Where(w => w.AnsweredCorrect == true).Count();
            CurrentRound.IncorrectCount = CurrentRound.CurrentQuestionList.Where(w => w.AnsweredCorrect == false).Count();
            CurrentRound.QuestionsCount = CurrentRound.CurrentQuestionList.Count;

            var questionNumber = CurrentRound.CurrentQuestionList.Where(w => w.AnsweredCorrect != null).Count() + 1;
            lblCurrentQuestionNumber.Text = questionNumber > CurrentRound.QuestionsCount ? CurrentRound.QuestionsCount.ToString() : questionNumber.ToString();
            CurrentRound.QuestionsAnsweredCount = CurrentRound.CurrentQuestionList.Where(w => w.AnsweredCorrect != null).Count();
        }
        /// <summary>
        /// Zeroing Points means a wrong answer adds nothing to a Speed-mode total. On the last
        /// question the popup button reads "Calculate Grade".
        /// </summary>
        public async void ShowWrongAnswerPopup()
        {
            CurrentRound.CurrentQuestion.AnsweredCorrect = false;
            CurrentRound.CurrentQuestion.Points = 0;
            await DisplayPopUp.WrongAnswer(Content as AbsoluteLayout, CurrentRound.CurrentQuestion, LastQuestion ? "Calculate Grade" : "Next Question");
            CorrectWrongPopupClosing();
        }
        /// <summary>
        /// A correct answer keeps whatever Points were left on the countdown as its Speed-mode
        /// score.
        /// </summary>
        public async void ShowCorrectAnswerPopup()
        {
            try
            {
                CurrentRound.CurrentQuestion.AnsweredCorrect = true;
                await DisplayPopUp.CorrectAnswer(Content as AbsoluteLayout, LastQuestion ? "Calculate Grade" : "Next Question", CurrentRound);
                CorrectWrongPopupClosing();
            }
            catch(Exception ex)
            {
                var properties = new Dictionary<string, string>
                    {
                       { "error", ex.ToString() }
                    };
                Analytics.TrackEvent("ERROR in ShowCorrectAnswerPopup", properties);
                Crashes.TrackError(ex);
            }
        }
        /// <summary>
        /// Runs after the result popup's await returns. The score is updated before LastQuestion is
        /// checked, and the index is not yet advanced, so the final question leads to
        /// ShowFinalGrade.
        /// </summary>
        private async void CorrectWrongPopupClosing()
        {
            try
            {
                DisplayPopUp.SetDefaultResultsFrorAllTCS();

                await submitButton.FadeTo(0, 0);

                UpdateScorePanel();
                if (LastQuestion)
                {
                    ShowFinalGrade();
                }
                else
                {
                    CurrentQuestionIndex += 1;
                    LoadNextQuestion();
                }
            }
            catch(Exception ex)
            {
                var properties = new Dictionary<string, string>
                    {
                       { "error", ex.ToString() }
                    };
                Analytics.TrackEvent("ERROR in CorrectWrongPopupClosing", properties);
                Crashes.TrackError(ex);
            }
        }
        #endregion
        #region Show Final Grade Popup
        /// <summary>
        /// Speed mode sums the remaining Points: correct answers with 12.3 and 20.0 left, all
        /// others wrong, give 32.3. Accuracy mode gives a fraction, e.g. 15 / 20 = 0.75. Double
        /// division avoids integer truncation, and 0 questions gives NaN.
        /// </summary>
        public async void ShowFinalGrade()
        {
            try
            {
                double finalGrade = 0;
                if (CurrentRound.GameMode == GameModeEnum.Speed)
                {
                    foreach (QuestionModel question in CurrentRound.CurrentQuestionList)
                    {
                        finalGrade += question.Points;
                    }
                }
                else
                {
                    finalGrade = (Convert.ToDouble(CurrentRound.CorrectCount) / Convert.ToDouble(CurrentRound.QuestionsCount));
                }

                var playAgain = await DisplayPopUp.FinalGrade(Content as AbsoluteLayout, finalGrade, CurrentRound);

                // The ad plays after the grade popup closes and before the replay choice is
                // carried out.
                var playingAd = false;
                //Interstitial Ad
                if (!AppSettings.FullApp || AppSettings.TestRewardedAdAtEndOfTrivia)
                {
                    playingAd = await ShowInterstitialAd();
                }


                // Reset before both branches, so a restart through either path loads from index 0.
                CurrentQuestionIndex = 0;
                if (playAgain)
                {
                    if (playingAd)
                    {
                        RestartGame = true;
                    }
                    else
                    {
                        ShuffleAndRestartGame();
                    }
                }
                else
                {
                    await Navigation.PopAsync();
                }
            }
            catch(Exception ex)
            {
                var properties = new Dictionary<string, string>
                    {
                       { "error", ex.ToString() }
                    };
                Analytics.TrackEvent("ERROR in ShowFinalGrade", properties);
                Crashes.TrackError(ex);
            }
        }
        /// <summary>
        /// Loads a new question set, refreshes the score labels, then shows the question at
        /// CurrentQuestionIndex, which ShowFinalGrade has already set to 0.
        /// </summary>
        public void ShuffleAndRestartGame()
        {
            SetQuestionsForCategory(CurrentRound.GameCategory);
            UpdateScorePanel();
            LoadNextQuestion();
        }
        #endregion
        #region Dynamic Colored Buttons
        /// <summary>
        /// Ignored once every question is answered. The button's text becomes SelectedChoice, so
        /// grading compares the visible label to CorrectAnswer. In Speed mode this also ends the
        /// countdown on its next tick; in Accuracy mode the choice is highlighted and submit fades
        /// in over 200 ms.
        /// </summary>
        private async void ChoiceSelected(object sender, EventArgs e)
        {
            if (CurrentRound.QuestionsAnsweredCount == CurrentRound.QuestionsCount)
                return;

            ResetButtonsToNoneSelected();
            var btnSelectedChoice = (Button)sender;
            CurrentRound.CurrentQuestion.SelectedChoice = btnSelectedChoice.Text;

            if (CurrentRound.GameMode == GameModeEnum.Speed)//choosing answer stops speed game
            {
                Device.BeginInvokeOnMainThread(() => {
                    GradeAnswer();
                });
            }
            else
            {
                btnSelectedChoice.TextColor = Color.White;
                btnSelectedChoice.BackgroundColor = Color.DeepSkyBlue;
                await submitButton.FadeTo(1, 200, Easing.SpringIn);
            }            
        }
        /// <summary>
        /// Only Accuracy mode repaints the buttons, because Speed mode grades on the first tap and
        /// has no selection to clear.
        /// </summary>
        public void ResetButtonsToNoneSelected()
        {
            if (CurrentRound.GameMode == GameModeEnum.Accuracy)
            {
                SetButtonTextColorAndBackgrounColor(Color.AliceBlue, Color.FromHex("#23395d"));
            } //Speed already has button colors set
        }
        #endregion
    }
}
