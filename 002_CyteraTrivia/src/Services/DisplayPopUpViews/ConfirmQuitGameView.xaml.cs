/*
 * Shows a quit-or-continue prompt whose frame animates in when the view is built, and hands each
 * button click to an action the owning code supplies.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyteraTrivia.Services.DisplayPopUpViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConfirmQuitGameView : ContentView
    {
        /// <summary>
        /// Both actions must be set before a button is clicked, since the handlers invoke them
        /// without a null check.
        /// </summary>
        public Action QuitRoundAction;
        public Action ContinuePlayingAction;

        public ConfirmQuitGameView()
        {
            InitializeComponent();

            Task t = new Task(() =>
            {
                // Animations on view elements must run on the UI thread, so the background task
                // only posts this work there.
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    // Near-zero durations snap the frame to a tiny, transparent start state before
                    // it is shown.
                    await ConfirmQuitGameFrame.ScaleTo(.1, 1);
                    await ConfirmQuitGameFrame.FadeTo(0, 0);

                    ConfirmQuitGameFrame.IsVisible = true;

                    // Fading and scaling run in parallel, so the frame grows and appears over the
                    // same 200 ms.
                    await Task.WhenAll(
                        ConfirmQuitGameFrame.FadeTo(1, 200, easing: Easing.CubicIn),
                        ConfirmQuitGameFrame.ScaleTo(1, 200));
                });
            });
            t.Start();
        }

        void btnContinuePlaying_Clicked(object sender, EventArgs e)
        {
            ContinuePlayingAction.Invoke();
        }

        void btnQuitRound_Clicked(object sender, EventArgs e)
        {
            QuitRoundAction.Invoke();
        }
    }
}
