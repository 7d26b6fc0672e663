/*
 * Runs a full-screen photo slideshow that crossfades between two stacked images on a timer or on
 * swipe, with a control panel that appears on tap and hides itself after two seconds. OnAppearing
 * wires everything up in order: orientation messaging, display-change handling, the first photo,
 * the interval picker and the slideshow timer, then the first intro step still pending. Intro
 * progress lives in Preferences, so the three-step tutorial resumes where it stopped and never
 * repeats once all steps are marked done. Two StoppableTimerService fields hold the running
 * timers; each is stopped and replaced rather than reused, and leaving the page stops the
 * slideshow timer and releases keep-screen-on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AlraFen.Services;
using AlraFen.Models;
using FFImageLoading;
using FFImageLoading.Cache;
using AlraFen.Interfaces;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlraFen
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FullScreenSlideshowPage : ContentPage
    {
        /// <summary>
        /// True only while OnAppearing is setting up controls, so the picker's change handler
        /// ignores the selection made programmatically during setup.
        /// </summary>
        bool _pageLoad;
        /// <summary>
        /// Advances to the next photo every selected interval; replaced whenever the interval
        /// changes.
        /// </summary>
        StoppableTimerService SlideshowTimer;
        /// <summary>
        /// Hides the control panels two seconds after they were shown; null when no hide is
        /// pending.
        /// </summary>
        StoppableTimerService CloseControlPanelsTimer;
        bool AnimationIsRunning;
        bool StopAnimation;

        /// <summary>
        /// Cached from Preferences when the page appears and set again once the last step finishes;
        /// the swipe handlers use it to skip the photo-count alert during the tutorial.
        /// </summary>
        bool IntroStepsCompleted;
        public FullScreenSlideshowPage()
        {
            InitializeComponent();
        }

        protected override async void OnAppearing()
        {
            _pageLoad = true;
            base.OnAppearing();

            StopAnimation = false;
            // Read before the swipe gestures can fire, so a swipe during the tutorial does not
            // trigger the alert.
            IntroStepsCompleted = AllIntroStepsAreCompleted();

            // Lets the platform side allow rotation while this page is shown; OnDisappearing sends
            // the matching message to restrict it again.
            MessagingCenter.Send(this, "allowLandScapePortrait");
            DeviceDisplay.MainDisplayInfoChanged += DeviceDisplay_MainDisplayInfoChanged;

            // Starts the panels visible so the user sees the controls, then the two-second timer
            // hides them.
            ShowThenHideControlPanels();

            // Not awaited; the crossfade to the first photo runs while the rest of setup
            // continues.
            LoadNextBackground();
            BindingContext = new AppSettingsModel();
            // Setting SelectedItem inside this call raises SelectedIndexChanged, which is ignored
            // because _pageLoad is still true.
            SetupSlideshowIntervalPicker();
            // Started explicitly here because the guarded picker handler does not start it during
            // setup.
            StartSlideshowIfEnabled();

            switchKeepScreenOn.IsToggled = true;
            DeviceDisplay.KeepScreenOn = true;
            // Overrides the "30 Min" title set inside SetupSlideshowIntervalPicker, so the picker
            // shows this label.
            slideshowIntervalPicker.Title = "Slideshow Speed";

            // Cleared before the intro await so later user picks are handled while the tutorial is
            // still on screen.
            _pageLoad = false;
            if (!IntroStepsCompleted)
            {
                await ShowNextIntroStep();
            }
        }

        /// <summary>
        /// True only when Preferences hold a completed flag for each of steps 1, 2 and 3; a missing
        /// key counts as not complete.
        /// </summary>
        bool AllIntroStepsAreCompleted()
        {
            if (GetIntroStepComplete(1) && GetIntroStepComplete(2) && GetIntroStepComplete(3))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Associated event - On Disappearing
        /// </summary>
        protected override void OnDisappearing()
        {
            // Stops the slideshow and lets the screen sleep again when the page is covered or
            // popped.
            AnimationIsRunning = false;
            StopAnimation = true;
            DeviceDisplay.KeepScreenOn = false;
            SlideshowTimer?.Stop();
            base.OnDisappearing();

            MessagingCenter.Send(this, "preventLandScape");
        }

        /// <summary>
        /// Does the same teardown as OnDisappearing except the orientation message, then lets the
        /// base class handle navigation.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            AnimationIsRunning = false;
            StopAnimation = true;
            DeviceDisplay.KeepScreenOn = false;
            SlideshowTimer?.Stop();

            return base.OnBackButtonPressed();
        }

        /// <summary>
        /// Shows the lowest-numbered step not yet complete; when all three are done it hides the
        /// instructions frame and records completion. For example, with step 1 done and step 2 not,
        /// step 2 is shown and step 3 waits for the next call.
        /// </summary>
        private async Task ShowNextIntroStep()
        {
            if (!GetIntroStepComplete(1))
            {
                await ShowIntroStep1();
                return;
            }
            if (!GetIntroStepComplete(2))
            {
                await ShowIntroStep2();
                return;
            }
            if (!GetIntroStepComplete(3))
            {
                await ShowIntroStep3();
                return;
            }
            IntroInstructionsFrame.IsVisible = false;
            IntroStepsCompleted = true;
        }

        /// <summary>
        /// Called when an intro animation finishes
        /// </summary>
        /// <param name="value"></param>
        /// <param name="cancelled"></param>
        public void IntroAnimationFinished(double value, bool cancelled)
        {
        }
        
        /// <summary>
        /// Both a tap and a swipe on the intro overlay advance the tutorial.
        /// </summary>
        private void NextIntroStep_Tapped(object sender, EventArgs e)
        {
            MoveToNextStep();
        }

        private void NextIntroStep_Swiped(object sender, SwipedEventArgs e)
        {
            MoveToNextStep();
        }

        /// <summary>
        /// Associated event - Move To Next Step
        /// </summary>
        public async void MoveToNextStep()
        {
            // Cancels any running view animation on the finger before the next step resets it.
            IntroFinger.CancelAnimations();
            // Marks only the first incomplete step done, stops that step's repeating animation by
            // the name it was committed under, then shows the next step. After step 3 is marked,
            // ShowNextIntroStep finds nothing pending and hides the overlay.
            if (!GetIntroStepComplete(1))
            {
                SetIntroStepComplete(true, 1);
                this.AbortAnimation("swipeLeftAnimation");
                await ShowNextIntroStep();
            }
            else if (!GetIntroStepComplete(2))
            {
                SetIntroStepComplete(true, 2);
                this.AbortAnimation("swipeRightAnimation");
                await ShowNextIntroStep();
            }
            else if (!GetIntroStepComplete(3))
            {
                SetIntroStepComplete(true, 3);
                this.AbortAnimation("tapAnimation");
                await ShowNextIntroStep();
            }
        }

        /// <summary>
        /// Used to set intro to complete so they don't show up again
        /// </summary>
        /// <param name="value"></param>
        /// <param name="stepNumber"></param>
        public static void SetIntroStepComplete(bool value, int stepNumber)
        {
            // Stored under keys "IntroStepComplete1" to "IntroStepComplete3", so progress survives
            // app restarts.
            Preferences.Set($"IntroStepComplete{stepNumber}", value);
        }

        /// <summary>
        /// Gets whether the intro step is complete or not 
        /// </summary>
        /// <param name="stepNumber"></param>
        /// <returns></returns>
        public static bool GetIntroStepComplete(int stepNumber)
        {
            return Preferences.Get($"IntroStepComplete{stepNumber}", false);
        }

        /// <summary>
        /// Shows intro 1 - Swipe left 
        /// </summary>
        /// <returns></returns>
        async Task ShowIntroStep1()
        {
            // Snaps the finger back to its origin instantly (zero length) so each step starts from
            // the same spot.
            await IntroFinger.TranslateTo(0, 0, 0);
            // Fades the frame out and back in around the text change so the new instruction does
            // not flash in.
            await IntroInstructionsFrame.FadeTo(0, 50);
            
            lblIntroStep.Text = "Swipe Left To Go To The Next Photo";
            IntroInstructionsFrame.IsVisible = true;
            await IntroInstructionsFrame.FadeTo(1, 50);

            Animation animation = new Animation();
            Animation moveFingerAnimation = new Animation(v => IntroFinger.TranslationX = v, 50, -50);
            // The finger moves only in the middle 60 percent of the cycle: of 1500 ms, it travels
            // from 50 to -50 between 300 ms and 1200 ms and pauses at each end.
            animation.Add(0.2, 0.8, moveFingerAnimation);
            // Ticks every 10 ms over 1500 ms and repeats because the repeat callback returns true;
            // only AbortAnimation("swipeLeftAnimation") in MoveToNextStep stops it.
            animation.Commit(this, "swipeLeftAnimation", 10, 1500, null, (v, c) => IntroAnimationFinished(v, c), () => true);
        }

        /// <summary>
        /// Shows intro 2 - Swipe right 
        /// </summary>
        /// <returns></returns>
        async Task ShowIntroStep2()
        {
            await IntroFinger.TranslateTo(0, 0, 0);
            await IntroInstructionsFrame.FadeTo(0, 50);
            
            lblIntroStep.Text = "Swipe Right To Go To The Previous Photo";
            IntroInstructionsFrame.IsVisible = true;
            await IntroInstructionsFrame.FadeTo(1, 50);

            Animation animation = new Animation();
            // Same timing as step 1 but moving from -50 to 50, the opposite direction.
            Animation moveFingerAnimation = new Animation(v => IntroFinger.TranslationX = v, -50, 50);
            animation.Add(0.2, 0.8, moveFingerAnimation);
            animation.Commit(this, "swipeRightAnimation", 10, 1500, null, (v, c) => IntroAnimationFinished(v, c), () => true);
        }

        /// <summary>
        /// Shows intro 3 - Show the control panel
        /// </summary>
        /// <returns></returns>
        async Task ShowIntroStep3()
        {
            await IntroFinger.TranslateTo(0, 0, 0);
            await IntroInstructionsFrame.FadeTo(0, 50);
            lblIntroStep.Text = "Tap The Screen To Access The Control Panel";
            // A second finger image is shown so the tap can be drawn by alternating the two.
            IntroTapFinger.IsVisible = true;
            IntroInstructionsFrame.IsVisible = true;
            await IntroInstructionsFrame.FadeTo(1, 50);
            
            Animation animation = new Animation();
            Animation opacityAnimation1 = new Animation(v => IntroFinger.Opacity = v, 0, 1);
            Animation opacityAnimation2 = new Animation(v => IntroFinger.Opacity = v, 1, 0);
            Animation opacityAnimation3 = new Animation(v => IntroTapFinger.Opacity = v, 0, 1);
            Animation opacityAnimation4 = new Animation(v => IntroTapFinger.Opacity = v, 1, 0);
            
            // The two images swap visibility each cycle: in the first 10 percent (0 to 150 ms)
            // IntroFinger fades in and IntroTapFinger fades out; between 50 and 60 percent (750 to
            // 900 ms) IntroFinger fades out and IntroTapFinger fades in, which reads as a press
            // and release.
            animation.Add(0, 0.1, opacityAnimation1);
            animation.Add(0.5, 0.6, opacityAnimation2);
            animation.Add(0.5, 0.6, opacityAnimation3);
            animation.Add(0, 0.1, opacityAnimation4);
            animation.Commit(this, "tapAnimation", 10, 1500, null, (v, c) => IntroAnimationFinished(v, c), () => true);
        }

        private void DeviceDisplay_MainDisplayInfoChanged(object sender, DisplayInfoChangedEventArgs e)
        {
            // Shows the frame laid out for the current orientation and hides the other; it runs
            // only when display info changes after the page has appeared.
            if (DeviceDisplay.MainDisplayInfo.Orientation == DisplayOrientation.Landscape)
            {
                DaysLeftFrameHorizontal.IsVisible = true;
                DaysLeftFrameVertical.IsVisible = false;
            }
            else
            {
                DaysLeftFrameVertical.IsVisible = true;
                DaysLeftFrameHorizontal.IsVisible = false;
            }
        }

        private void CloseFullSlideshow_Click(object sender, EventArgs e)
        {
            // Stops the timer before popping so no further photo changes are scheduled from this
            // page.
            SlideshowTimer?.Stop();
            Navigation.PopAsync();
        }

        /// <summary>
        /// Used to get values for slideshow timer picker
        /// </summary>
        public void SetupSlideshowIntervalPicker()
        {
            var timeList = new List<string> { };

            // The shorter 1 and 5 minute intervals are offered only on Android; other platforms
            // start at 15 minutes.
            if (Device.RuntimePlatform == Device.Android)
            {
                timeList.Add("1 Min");
                timeList.Add("5 Min");
            }

            timeList.Add("15 Min");
            timeList.Add("30 Min");
            timeList.Add("1 Hr");
            timeList.Add("12 Hrs");
            timeList.Add("1 Day");

            slideshowIntervalPicker.Title = "30 Min";
            slideshowIntervalPicker.ItemsSource = timeList;
            // Restores the saved choice by matching its text against these strings.
            slideshowIntervalPicker.SelectedItem = AppSettings.SelectedSlideshowInterval;
        }

        /// <summary>
        /// Associated event - Pickers selected index was changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPickerSelectedIndexChanged(object sender, EventArgs e)
        {
            if (_pageLoad)
                return;

            // The chosen text is stored in AppSettings, from which
            // SelectedSlideshowIntervalMinuteValue is read when the timer is rebuilt.
            var picker = (Picker)sender;
            int selectedIndex = picker.SelectedIndex;
            // An index of -1 means nothing is selected, so the saved interval is left unchanged,
            // though the alarm and timer are still reset.
            if (selectedIndex != -1)
            {
                AppSettings.SelectedSlideshowInterval = (string)picker.ItemsSource[selectedIndex];
            }

            if (Device.RuntimePlatform == Device.Android)
            {
                // On Android the interval also drives an alarm through the platform service, so it
                // is rescheduled with the new value.
                DependencyService.Get<IAlarmService>().SetSlideshowAlarm();
            }

            StartSlideshowIfEnabled();
        }

        /// <summary>
        /// Used to start slideshow timer
        /// </summary>
        public void StartSlideshowIfEnabled()
        {
            
            // Any running timer is stopped and dropped before a new one is created with the
            // current interval.
            if (SlideshowTimer != null)
            {
                SlideshowTimer?.Stop();
                SlideshowTimer = null;
            }

            if (SlideshowTimer == null)
            {
                // The timer calls LoadNextBackground each time it fires, with the interval
                // converted from minutes; for example "30 Min" would give a 30-minute TimeSpan if
                // the settings map it to 30.
                SlideshowTimer = new StoppableTimerService(TimeSpan.FromMinutes(AppSettings.SelectedSlideshowIntervalMinuteValue), LoadNextBackground);
                SlideshowTimer.Start();
            }
            else
            {

                SlideshowTimer.Start();
            }
            
        }

        /// <summary>
        /// Used to load the next background in the list
        /// </summary>
        public async void LoadNextBackground()
        {
            var nextBackground = new FileImageSource();

            // AppSettingsService decides which photo comes next; this page only displays it.
            nextBackground.File = AppSettingsService.GetNextPhotoForSlideshow();

            await TransitionBackgroundImage(nextBackground);
        }

        /// <summary>
        /// Used to load the previous background in the list
        /// </summary>
        public async void LoadPreviousBackground()
        {
            var previousBackground = new FileImageSource();

            previousBackground.File = AppSettingsService.GetPreviousPhotoForSlideshow();

            await TransitionBackgroundImage(previousBackground);
        }

        async Task TransitionBackgroundImage(FileImageSource nextImage)
        {
            // Two stacked images take turns: whichever is fully transparent gets the new source
            // and fades in over 500 ms while the visible one fades out, so the old photo stays on
            // screen until the new one covers it.
            if (FullScreenSlideshowImage2.Opacity == 0)
            {
                FullScreenSlideshowImage2.Source = nextImage;
                await Task.WhenAll(
                FullScreenSlideshowImage1.FadeTo(0, 500),
                FullScreenSlideshowImage2.FadeTo(1, 500)
                );
            }
            else
            {
                FullScreenSlideshowImage1.Source = nextImage;
                await Task.WhenAll(
                FullScreenSlideshowImage2.FadeTo(0, 500),
                FullScreenSlideshowImage1.FadeTo(1, 500)
                 );
            }
            // Clears every FFImageLoading cache after each transition.
            await ImageService.Instance.InvalidateCacheAsync(CacheType.All);
        }

        /// <summary>
        /// Associated event - Switch was toggled
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void KeepScreenOn_Toggled(object sender, ToggledEventArgs e)
        {
            // Keeps the device setting in step with the switch, which OnAppearing turns on.
            DeviceDisplay.KeepScreenOn = switchKeepScreenOn.IsToggled;
        }

        /// <summary>
        /// Associated event - Show then hide control panels
        /// </summary>
        public async void ShowThenHideControlPanels()
        {
            // Drops any pending hide so repeated taps restart the two-second countdown instead of
            // stacking timers.
            if(CloseControlPanelsTimer != null)
            {
                CloseControlPanelsTimer?.Stop();
                CloseControlPanelsTimer = null;
            }
            // Brings the panel and close button fully in and back to their home position in 50 ms
            // before the countdown starts.
            await Task.WhenAll(
            FullScreenControlPanel.FadeTo(1, 50),
            FullScreenControlPanel.TranslateTo(0, 0, 50),
            CloseButton.FadeTo(1, 50),
            CloseButton.TranslateTo(0, 0, 50)
               );
            if (CloseControlPanelsTimer == null)
            {
                // After 2000 ms HideChontrolPanels runs.
                CloseControlPanelsTimer = new StoppableTimerService(TimeSpan.FromMilliseconds(2000), HideChontrolPanels);
                CloseControlPanelsTimer.Start();
            }
            else
            {
                CloseControlPanelsTimer.Start();
            }
            
        }

        /// <summary>
        /// Associated event - Hide controlpanels
        /// </summary>
        public async void HideChontrolPanels()
        {
            // Fades both controls out over 1000 ms while sliding them off over 2500 ms; the panel
            // moves 200 down from its current offset.
            await Task.WhenAll(
            FullScreenControlPanel.FadeTo(0, 1000, Easing.CubicIn),
            FullScreenControlPanel.TranslateTo(0, FullScreenControlPanel.TranslationY + 200, 2500),
            CloseButton.FadeTo(0, 1000, Easing.CubicIn),
            CloseButton.TranslateTo(0, FullScreenControlPanel.TranslationY - 100, 2500)
            );
            // Clears the hide timer so the next ShowThenHideControlPanels builds a fresh one.
            StopTimerIfRunning();
        }

        public void StopTimerIfRunning()
        {
            if (CloseControlPanelsTimer != null)
            {
                CloseControlPanelsTimer?.Stop();
                CloseControlPanelsTimer = null;
            }
        }
        private void Screen_Tapped(object sender, EventArgs e)
        {
            ShowThenHideControlPanels();
        }

        /// <summary>
        /// Holding the hide timer while the picker is open keeps the panel from sliding away
        /// mid-choice; closing the picker restarts the show-then-hide cycle.
        /// </summary>
        private void slideshowIntervalPicker_Focused(object sender, FocusEventArgs e)
        {
            StopTimerIfRunning();
        }

        private void slideshowIntervalPicker_Unfocused(object sender, FocusEventArgs e)
        {
            ShowThenHideControlPanels();
        }

        /// <summary>
        /// Associated event - Screen swiped left
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void ScreenSwipedLeft(object sender, SwipedEventArgs e)
        {
            // The photo changes first, even during the tutorial; the alert is skipped until the
            // intro is complete.
            LoadNextBackground();
            if(!IntroStepsCompleted)
            {
                return;
            }
            // With zero or one selected image, swiping cannot show a different photo, so the user
            // is told to add more and the panels are shown again afterwards.
            if (AppSettings.SelectedImages.Count <= 1)
            {
                await DisplayAlert("More Photos Needed", "You only have 1 photo selected, to scroll through photos you will need to select more photos from the \"Set Photos\" page", "Close");
                ShowThenHideControlPanels();
            }
        }

        /// <summary>
        /// Associated event - Screeen swiped right
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void ScreenSwipedRight(object sender, SwipedEventArgs e)
        {
            // Mirrors ScreenSwipedLeft but moves to the previous photo.
            LoadPreviousBackground();
            if (!IntroStepsCompleted)
            {
                return;
            }
            if (AppSettings.SelectedImages.Count <= 1)
            {
                await DisplayAlert("More Photos Needed", "You only have 1 photo selected, to scroll through photos you will need to select more photos from the \"Set Photos\" page", "Close");
                ShowThenHideControlPanels();
            }
        }

        private void OpenImageLayoutPage(object sender, EventArgs e)
        {
            Navigation.PushAsync(new PhotoGridPage(""));
        }
    }
}
