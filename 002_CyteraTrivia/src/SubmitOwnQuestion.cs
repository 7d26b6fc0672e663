/*
 * Lets a user compose a trivia question and send it to FirebaseService. The XAML bindings and the
 * radio handlers fill one shared QuestionModel. Submit_Clicked copies the answer and choice
 * entries into it, then asks FormIsValid to check it. Only when that check passes is the question
 * sent and the page popped.
 */
using CyteraTrivia.Questions.Models;
using CyteraTrivia.Services;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyteraTrivia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SubmitOwnQuestion : ContentPage
    {
        /// <summary>
        /// Serves as the binding context for the whole page, so the XAML and every handler read and
        /// write this one instance for as long as the page lives.
        /// </summary>
        QuestionModel submitOwnQuestionModel = new QuestionModel();

        public SubmitOwnQuestion()
        {
            InitializeComponent();
            BindingContext = submitOwnQuestionModel;
        }

        void myBackButton_Clicked(object sender, System.EventArgs e)
        {
            OnBackButtonPressed();
            Navigation.PopAsync(true);
        }

        async void Submit_Clicked(object sender, System.EventArgs e)
        {
            // A new collection on each click keeps repeated presses from adding extra choices.
            // Slot 0 is the correct answer and slots 1 to 3 come from the entries, which
            // FormIsValid reads by position, so this must run before validation.
            submitOwnQuestionModel.Choices = new System.Collections.ObjectModel.ObservableCollection<ButtonThemeFiles.Choice>();
            submitOwnQuestionModel.Choices.Add(new ButtonThemeFiles.Choice() { Name = submitOwnQuestionModel.CorrectAnswer });
            submitOwnQuestionModel.Choices.Add(new ButtonThemeFiles.Choice() { Name = entryChoice2.Text });
            submitOwnQuestionModel.Choices.Add(new ButtonThemeFiles.Choice() { Name = entryChoice3.Text });
            submitOwnQuestionModel.Choices.Add(new ButtonThemeFiles.Choice() { Name = entryChoice4.Text });

            if (await FormIsValid())
            {
                var firebase = new FirebaseService();
                firebase.AddNewUserTriviaQuestion(submitOwnQuestionModel);
                await Navigation.PopAsync(true);
            }
        }

        async Task<bool> FormIsValid()
        {
            string errorMessage = "";

            if (string.IsNullOrWhiteSpace(submitOwnQuestionModel.CategoryString))
            {
                errorMessage += "Please select a category\n";
            }
            if (!submitOwnQuestionModel.IsTueOrFalseQuestion && !submitOwnQuestionModel.IsMutipleChoiceQuestion)
            {
                errorMessage += "Please select a question type\n";
            }
            if (string.IsNullOrWhiteSpace(submitOwnQuestionModel.Question))
            {
                errorMessage += "Please fill in a question\n";
            }
            if (string.IsNullOrWhiteSpace(submitOwnQuestionModel.CorrectAnswer))
            {
                errorMessage += "Please fill in a correct answer\n";
            }
            // The other choices are only required for multiple choice, so a true or false question
            // passes with those entries blank.
            if (submitOwnQuestionModel.IsMutipleChoiceQuestion)
            {
                if (string.IsNullOrWhiteSpace(submitOwnQuestionModel.Choices[1].Name))
                {
                    errorMessage += "Please fill in choice 2\n";
                }
                if (string.IsNullOrWhiteSpace(submitOwnQuestionModel.Choices[2].Name))
                {
                    errorMessage += "Please fill in choice 3\n";
                }
                if (string.IsNullOrWhiteSpace(submitOwnQuestionModel.Choices[3].Name))
                {
                    errorMessage += "Please fill in choice 4\n";
                }
            }

            // Each failed check adds its own line, so the user sees every missing field in one
            // popup. Content must be an AbsoluteLayout or the cast throws.
            if(!string.IsNullOrWhiteSpace(errorMessage))
            {
                await DisplayPopUp.GeneralOk((AbsoluteLayout)Content, "Data Missing", errorMessage, "Close", TextAlignment.Center);
                    return false;
            }

            // The thank-you popup is awaited before returning true, so the user closes it before
            // the question is sent and the page is popped.
            await DisplayPopUp.GeneralOk((AbsoluteLayout)Content, "Thank You", "I will be fact checking the question you entered (quick google check) and get it into the app asap\nThank you very much for your contribution,\n  Obvevia", "Close", TextAlignment.Start);
            return true;
        }

        void ParksRadio_Pressed(object sender, System.EventArgs e)
        {
            // These handlers are the only code here that sets CategoryString, which the first
            // validation check needs to be non-blank.
            submitOwnQuestionModel.CategoryString = "Parks";
        }
        void MoviesRadio_Pressed(object sender, System.EventArgs e)
        {
            submitOwnQuestionModel.CategoryString = "Movies";
        }
    }
}
