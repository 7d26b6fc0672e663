/*
 * Shows a wrong-answer panel whose frame grows and fades in when created, with a caller-labelled
 * button that runs NextAnswerAction.
 */
using CyteraTrivia.Questions;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyteraTrivia.Services.DisplayPopUpViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WrongAnswerView : ContentView
    {
        /// <summary>
        /// Must be assigned before the button is clicked, since Invoke on a null delegate throws.
        /// </summary>
        public Action NextAnswerAction;
        public WrongAnswerView(string btnText)
        {
            InitializeComponent();
            btnOk.Text = btnText;

            Task fadeIn = new Task(()=>
            {
                MainThread.BeginInvokeOnMainThread(async () =>
                {
            // Shrinking and hiding the frame first keeps it from showing at full size once made
            // visible.
            await WrongAnswerFrame.ScaleTo(0.1, 1);
            await WrongAnswerFrame.FadeTo(0, 0);
            WrongAnswerFrame.IsVisible = true;
            await Task.WhenAll(
                WrongAnswerFrame.FadeTo(1, 200, Easing.CubicIn),
                WrongAnswerFrame.ScaleTo(1, 200));
                });
            });

            fadeIn.Start();
        }

        private void btnNextQuestion_Clicked(object sender, EventArgs e)
        {
            NextAnswerAction.Invoke();
        }
    }
}
