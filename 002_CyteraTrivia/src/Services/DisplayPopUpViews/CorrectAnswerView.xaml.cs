/*
 * Shows a correct-answer popup with caller-supplied button text; it animates itself in when
 * constructed, and its button runs the caller's NextAnswerAction.
 */
using CyteraTrivia.Models;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyteraTrivia.Services.DisplayPopUpViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CorrectAnswerView : ContentView
    {
        public System.Action NextAnswerAction;

        public CorrectAnswerView(string btnText, CurrentRoundModel currentRound)
        {
            InitializeComponent();

            btnOk.Text = btnText;

            var t = new System.Threading.Tasks.Task(() =>
            {
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    // The frame is shrunk and made transparent almost instantly before IsVisible
                    // is set, so it never flashes at full size; it then grows and fades in
                    // together over 200 ms.
                    await CorrectAnswerFrame.ScaleTo(0.1, 1, null);
                    await CorrectAnswerFrame.FadeTo(0, 0);
                    CorrectAnswerFrame.IsVisible = true;
                    await System.Threading.Tasks.Task.WhenAll(CorrectAnswerFrame.FadeTo(1, 200, Easing.CubicIn),CorrectAnswerFrame.ScaleTo(1, 200));
                });
            });
            t.Start();
        }

        void btnNextQuestion_Clicked(object sender, System.EventArgs e)
        {
            // NextAnswerAction must be assigned before the click, or Invoke throws on null.
            NextAnswerAction.Invoke();
        }
    }
}
