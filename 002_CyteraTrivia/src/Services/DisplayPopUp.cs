/*
 * Shows modal pop-up overlays on a page's AbsoluteLayout and lets callers await the user's answer.
 * Each public pop-up method builds a view tree (a dimmed full-page ContentView holding a rounded
 * Frame with labels and buttons), adds it to the given layout, and returns the Task of a
 * TaskCompletionSource kept in one of the static fields. The button handlers complete that source
 * and remove the overlay. PopUpIsOpen reads the same fields to tell whether any pop-up is still
 * pending, and SetDefaultResultsFrorAllTCS completes pending ones with false or null. "Don't show
 * again" and "remember my choice" flags live in Xamarin.Essentials Preferences, keyed by the
 * PopUpTypeEnum name, so some pop-ups can return an already-completed task without showing
 * anything.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using CyteraTrivia.Enums;
using CyteraTrivia.Models;
using CyteraTrivia.Services.DisplayPopUpViews;

using Xamarin.Essentials;
using Xamarin.Forms;

namespace CyteraTrivia.Services
{
    public class DisplayPopUp
    {
        /// <summary>
        /// Shared by most bool pop-ups and by TimedMessage. Handlers read this static field when
        /// the button is pressed, not a captured local, so they complete whichever source the field
        /// holds at that moment. Each handler sets the result and then sets the field to null, and
        /// a new pop-up of the same kind replaces whatever was stored here.
        /// </summary>
        public static TaskCompletionSource<bool> tcsBool;
        /// <summary>
        /// Used only by ConfirmQuitRound, so a quit confirmation has its own source and does not
        /// replace a pending tcsBool. Its handlers never reset it to null; the completed task stays
        /// here, and PopUpIsOpen reads that as closed.
        /// </summary>
        public static TaskCompletionSource<bool> tcsConfirmEndRoundBool;
        /// <summary>
        /// Used by EntryOkCancel and OptionsCancel. Neither resets it to null after completion, so
        /// afterwards it holds a completed task.
        /// </summary>
        public static TaskCompletionSource<string> tcsString;
        /// <summary>
        /// Checked by PopUpIsOpen and completed with null by SetDefaultResultsFrorAllTCS, in the
        /// same way as the other three sources.
        /// </summary>
        public static TaskCompletionSource<List<string>> tcsListString;

        /// <summary>
        /// True when any of the four fields holds a source whose task has not reached
        /// RanToCompletion; a null field counts as closed. For example, after ConfirmQuitRound
        /// finishes, tcsConfirmEndRoundBool still holds a task, but its status is RanToCompletion,
        /// so that term is false. Any other status, faulted or canceled included, counts as open.
        /// </summary>
        public static bool PopUpIsOpen =>
            (tcsString != null && tcsString.Task != null && tcsString.Task.Status != TaskStatus.RanToCompletion) ||
            (tcsBool != null && tcsBool.Task != null && tcsBool.Task.Status != TaskStatus.RanToCompletion) ||
            (tcsListString != null && tcsListString.Task != null && tcsListString.Task.Status != TaskStatus.RanToCompletion) ||
            (tcsConfirmEndRoundBool != null && tcsConfirmEndRoundBool.Task != null && tcsConfirmEndRoundBool.Task.Status != TaskStatus.RanToCompletion);

        /// <summary>
        /// Resolves every pending pop-up task with a neutral answer (false for bools, null for the
        /// string and list sources), so awaiting callers resume as though the user declined. The
        /// overlay views are not removed from any page here. Only tcsBool is cleared afterwards;
        /// the other fields keep their completed sources, which PopUpIsOpen treats as closed.
        /// </summary>
        public static void SetDefaultResultsFrorAllTCS()
        {
            // The status check matters because SetResult on an already-completed source throws
            // InvalidOperationException.
            if (tcsBool != null && tcsBool.Task != null && tcsBool.Task.Status != TaskStatus.RanToCompletion)
            {
                tcsBool.SetResult(false);
                tcsBool = null;
            }
            if (tcsString != null && tcsString.Task != null && tcsString.Task.Status != TaskStatus.RanToCompletion)
            {
                tcsString.SetResult(null);
            }
            if (tcsListString != null && tcsListString.Task != null && tcsListString.Task.Status != TaskStatus.RanToCompletion)
            {
                tcsListString.SetResult(null);
            }
            if (tcsConfirmEndRoundBool != null && tcsConfirmEndRoundBool.Task != null && tcsConfirmEndRoundBool.Task.Status != TaskStatus.RanToCompletion)
            {
                tcsConfirmEndRoundBool.SetResult(false);
            }
        }

        /// <summary>
        /// Shows a CorrectAnswerView and completes with true when the view raises NextAnswerAction.
        /// There is no false path, so awaiting the task just waits for the user to move on.
        /// </summary>
        public static Task<bool> CorrectAnswer(AbsoluteLayout pageContent, string buttonText, CurrentRoundModel CurrentRound)
        {
            // Replaces any earlier bool source. A caller still awaiting the earlier one is not
            // completed by this pop-up's handler.
            tcsBool = new TaskCompletionSource<bool>();


            var contentView = new CorrectAnswerView(buttonText, CurrentRound);

            contentView.NextAnswerAction += () =>
            {
                // The result is set before the field is cleared, so the awaiting caller receives
                // true and PopUpIsOpen then sees no pending bool pop-up.
                tcsBool.SetResult(true);
                tcsBool = null;

                // Removing the overlay from the layout's children is what takes it off screen;
                // completing the task alone leaves it visible.
                pageContent.Children.Remove(contentView);
            };
               
            // A new child of the AbsoluteLayout is drawn above the children added before it, so
            // the overlay covers the page content.
            pageContent.Children.Add(contentView);
            

            return tcsBool.Task;
        }

        /// <summary>
        /// Works like CorrectAnswer but uses a WrongAnswerView; it completes with true when
        /// NextAnswerAction fires.
        /// </summary>
        public static Task<bool> WrongAnswer(AbsoluteLayout pageContent, Questions.Models.QuestionModel currentQuestion, string buttonText)
        {
            tcsBool = new TaskCompletionSource<bool>();

            //display teach user answer
            var contentView = new WrongAnswerView(buttonText);
            // The view's bindings resolve against the current question model passed in, not
            // against the page's context.
            contentView.BindingContext = currentQuestion;
            contentView.NextAnswerAction += () =>
            {
                tcsBool.SetResult(true);
                tcsBool = null;

                pageContent.Children.Remove(contentView);
            };

            pageContent.Children.Add(contentView);


            return tcsBool.Task;
        }

        /// <summary>
        /// Completes with true when the view raises PlayAgain and with false when it raises
        /// ReturnToMenu. Whichever event fires first removes the overlay.
        /// </summary>
        public static Task<bool> FinalGrade(AbsoluteLayout pageContent, double finalGrade, CurrentRoundModel currentRound)
        {
            tcsBool = new TaskCompletionSource<bool>();

            var contentView = new FinalGradeView(finalGrade, currentRound);

            contentView.PlayAgain += () =>
            {
                tcsBool.SetResult(true);
                tcsBool = null;

                pageContent.Children.Remove(contentView);
            };

            contentView.ReturnToMenu += () =>
            {
                tcsBool.SetResult(false);
                tcsBool = null;

                pageContent.Children.Remove(contentView);
            };

            pageContent.Children.Add(contentView);


            return tcsBool.Task;
        }

        /// <summary>
        /// Completes with true for QuitRoundAction and false for ContinuePlayingAction. Because it
        /// uses tcsConfirmEndRoundBool, it can be open on top of a pending bool pop-up without
        /// disturbing that pop-up's source.
        /// </summary>
        public static Task<bool> ConfirmQuitRound (AbsoluteLayout pageContent)
        {
            tcsConfirmEndRoundBool = new TaskCompletionSource<bool>();
            ConfirmQuitGameView contentView = new ConfirmQuitGameView();

            contentView.QuitRoundAction += () =>
            {
                tcsConfirmEndRoundBool.SetResult(true);
                pageContent.Children.Remove(contentView);
            };

            contentView.ContinuePlayingAction += () =>
            {
                tcsConfirmEndRoundBool.SetResult(false);
                pageContent.Children.Remove(contentView);
            };

            pageContent.Children.Add(contentView);


            return tcsConfirmEndRoundBool.Task;
        }

        /// <summary>
        /// One-button message box that always completes with true. The header is added only when
        /// headerText is not null or whitespace. The frame sits inside a ScrollView so a long
        /// message can scroll. textAlignment applies only to the message label.
        /// </summary>
        public static Task<bool> GeneralOk(AbsoluteLayout pageContent, string headerText, string message, string buttonText, TextAlignment textAlignment = TextAlignment.Center)
        {
            tcsBool = new TaskCompletionSource<bool>();

            ContentView contentView = NewContentView();
            var scrollView = new ScrollView();
            // Duration 0 makes the scroll view invisible at once, without awaiting, so the overlay
            // appears transparent and then fades in at the end of the method.
            scrollView.FadeTo(0, 0);

            Frame frame = NewFrame();

            StackLayout contentStack = new StackLayout();

            StackLayout labelStack = new StackLayout()
            {
                Margin = 30
            };

            // An empty string leaves Text unset; the visible text comes from FormattedText,
            // assigned below.
            Label messageLabel = NewMessageLabel("");
            messageLabel.HorizontalTextAlignment = textAlignment;
            FormattedString formattedString = new FormattedString();
            formattedString.Spans.Add(NewSpan(message));
            Button okButton = NewButton(buttonText);
            okButton.Clicked += (s, e) =>
            {
                tcsBool.SetResult(true);
                tcsBool = null;

                pageContent.Children.Remove(contentView);
            };

            messageLabel.FormattedText = formattedString;

            // A null, empty or whitespace header skips the header label entirely rather than
            // adding an empty one.
            if (!string.IsNullOrWhiteSpace(headerText))
            {
                Label headerLabel = NewHeaderLabel(headerText);
                labelStack.Children.Add(headerLabel);
            }

            labelStack.Children.Add(messageLabel);
            labelStack.Children.Add(okButton);

            contentStack.Children.Add(labelStack);

            frame.Content = contentStack;
            // Nesting is ContentView > ScrollView > Frame > contentStack > labelStack; the same
            // shape without the ScrollView is used by the other generic pop-ups.
            scrollView.Content = frame;

            contentView.Content = scrollView;


            pageContent.Children.Add(contentView);

            // Start runs the lambda on the thread pool, and the lambda posts the 200 ms fade-in
            // back to the UI thread. The method therefore returns the task without waiting for the
            // animation.
            new Task(() =>
            {
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    await scrollView.FadeTo(1, 200);
                });
            }).Start();

            return tcsBool.Task;
        }

        /// <summary>
        /// Two-button confirmation that completes with true for the OK button and false for the
        /// cancel button. btnStackOrientation set to Vertical stacks the buttons instead of placing
        /// them side by side.
        /// </summary>
        public static Task<bool> GeneralOkCancel(AbsoluteLayout pageContent, string headerText, string message, string okButtonText, string cancelButtonText, StackOrientation btnStackOrientation = StackOrientation.Horizontal)
        {
            tcsBool = new TaskCompletionSource<bool>();

            ContentView contentView = NewContentView();

            Frame frame = NewFrame();
            // Opacity starts at 0 so the frame can fade in through the background task near the
            // end of the method.
            frame.FadeTo(0, 0);
            StackLayout contentStack = new StackLayout();
            StackLayout labelStack = new StackLayout();

            Label messageLabel = new Label { HorizontalTextAlignment = TextAlignment.Center };
            FormattedString formattedString = new FormattedString();
            formattedString.Spans.Add(NewSpan(message));

            Button okButton = NewButton(okButtonText);
            okButton.Clicked += (s, e) =>
            {
                tcsBool.SetResult(true);
                tcsBool = null;

                pageContent.Children.Remove(contentView);
            };

            Button cancelButton = NewButton(cancelButtonText);
            cancelButton.Clicked += (s, e) =>
            {
                tcsBool.SetResult(false);
                tcsBool = null;

                pageContent.Children.Remove(contentView);
            };
                        
            messageLabel.FormattedText = formattedString;

            if (!string.IsNullOrWhiteSpace(headerText))
            {
                Label headerLabel = NewHeaderLabel(headerText);
                labelStack.Children.Add(headerLabel);
            }

            labelStack.Children.Add(messageLabel);
            // Passing null as the third button makes NewButtonStackLayout add only the two given
            // buttons.
            labelStack.Children.Add(NewButtonStackLayout(okButton, cancelButton, null, btnStackOrientation));

            contentStack.Children.Add(labelStack);

            frame.Content = contentStack;

            contentView.Content = frame;


            pageContent.Children.Add(contentView);

            new Task(() =>
            {
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    await frame.FadeTo(1, 200);
                });
            }).Start();

            return tcsBool.Task;
        }

        /// <summary>
        /// Text prompt that completes with the Entry's text when the user presses OK or the
        /// keyboard's return key, and with null on cancel. The caller can therefore tell a cancel
        /// (null) from a submitted value.
        /// </summary>
        public static Task<string> EntryOkCancel(AbsoluteLayout pageContent, string headerText, string message, string placeHolderText, string okButtonText, string cancelButtonText, StackOrientation btnStackOrientation = StackOrientation.Horizontal)
        {
            tcsString = new TaskCompletionSource<string>();

            ContentView contentView = NewContentView();

            Frame frame = NewFrame();

            StackLayout contentStack = new StackLayout();

            StackLayout labelStack = new StackLayout();

            Label messageLabel = new Label { HorizontalTextAlignment = TextAlignment.Center };
            FormattedString formattedString = new FormattedString();
            formattedString.Spans.Add(NewSpan(message));

            Entry entry = NewEntry(placeHolderText);
            // Completed is raised when the user presses return on the keyboard; it submits the
            // same value as the OK button.
            entry.Completed += (s, e) =>
            {
                tcsString.SetResult(entry.Text);
                pageContent.Children.Remove(contentView);
            };


            Button okButton = NewButton(okButtonText);
            okButton.Clicked += (s, e) =>
            {
                tcsString.SetResult(entry.Text);
                pageContent.Children.Remove(contentView);
            };

            Button cancelButton = NewButton(cancelButtonText);
            cancelButton.Clicked += (s, e) =>
            {
                // Null, not an empty string, marks a cancel, which matches what
                // SetDefaultResultsFrorAllTCS sets for this source.
                tcsString.SetResult(null);
                pageContent.Children.Remove(contentView);
            };


            messageLabel.FormattedText = formattedString;

            if (!string.IsNullOrWhiteSpace(headerText))
            {
                Label headerLabel = NewHeaderLabel(headerText);
                labelStack.Children.Add(headerLabel);
            }

            labelStack.Children.Add(messageLabel);
            labelStack.Children.Add(entry);
            labelStack.Children.Add(NewButtonStackLayout(okButton, cancelButton, null, btnStackOrientation));


            contentStack.Children.Add(labelStack);

            frame.Content = contentStack;
            // Overrides the centred placement from NewFrame: the frame is pinned to the top with a
            // 70-unit top margin.
            frame.VerticalOptions = LayoutOptions.Start;
            frame.Margin = new Thickness(0, 70, 0, 0);
            contentView.Content = frame;


            pageContent.Children.Add(contentView);
            // Focus is requested only after the overlay is in the layout, so the entry is part of
            // the visual tree when it receives focus.
            entry.Focus();
            return tcsString.Task;
        }

        /// <summary>
        /// Option menu that completes with the text of the tapped option, or with "" when the
        /// dimmed backdrop is tapped. If another pop-up is already pending, nothing is shown.
        /// </summary>
        public static Task<string> OptionsCancel(AbsoluteLayout pageContent, string headerLabelText, List<string> options)
        {
            // While any pop-up is pending, an already-completed task with "" is returned. The
            // caller gets the same value as a backdrop tap and cannot tell the two apart.
            if (PopUpIsOpen)
            {
                TaskCompletionSource<string> emptyReturn = new TaskCompletionSource<string>();
                emptyReturn.SetResult("");

                return emptyReturn.Task;
            }

            tcsString = new TaskCompletionSource<string>();

            var contentView = NewContentView();
            contentView.Padding = 5;

            var tapGesture = new TapGestureRecognizer();
            // The tap recognizer sits on the full-page overlay, so tapping the dimmed area closes
            // the menu with an empty result.
            tapGesture.Tapped += (s, e) =>
            {
                tcsString.SetResult("");
                pageContent.Children.Remove(contentView);
            };
            contentView.GestureRecognizers.Add(tapGesture);

            var headerLabel = NewHeaderLabel(headerLabelText, LayoutOptions.CenterAndExpand);


            var frame = NewFrame();
            frame.FadeTo(0, 0);
            var pickerStack = new StackLayout();
            pickerStack.Children.Add(headerLabel);

            // One transparent, borderless button is created per option, in list order. An empty
            // list shows only the header, and the backdrop tap is then the only way out. Duplicate
            // strings give duplicate buttons that return the same text.
            foreach (var option in options)
            {
                Button pickerButton = NewButton(option);
                pickerButton.BackgroundColor = Color.Transparent;
                pickerButton.BorderColor = Color.Transparent;

                pickerButton.Clicked += (s, e) =>
                {
                    // The result comes from the sender's Text, which NewButton set to the option
                    // string, so it equals the option as passed in.
                    var pickerNameButton = s as Button;
                    tcsString.SetResult(pickerNameButton.Text);
                    pageContent.Children.Remove(contentView);
                };
               
                pickerStack.Children.Add(pickerButton);
            }


            frame.Content = pickerStack;
            frame.VerticalOptions = LayoutOptions.Start;
            // The frame is placed at the top-right of the overlay instead of being centred.
            frame.HorizontalOptions = LayoutOptions.End;

            contentView.Content = frame;


            pageContent.Children.Add(contentView);

            new Task(() =>
            {
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    await frame.FadeTo(1, 200);
                });
            }).Start();

            return tcsString.Task;
        }

        /// <summary>
        /// Ok/cancel pop-up with a "Remember my choice." checkbox. When this popUpType's
        /// DontShowAgain flag is already set, the stored remember value is returned at once and
        /// nothing is shown. Otherwise it completes with true for OK and false for cancel.
        /// </summary>
        public static Task<bool> OkCancelRemember(AbsoluteLayout pageContent, PopUpTypeEnum popUpType, string headerText, string message, string okButtonText, string cancelButtonText, StackOrientation btnStackOrientation = StackOrientation.Horizontal)
        {
            tcsBool = new TaskCompletionSource<bool>();

            // The flag is set by the checkbox from NewDontShowAgainRememberStackLayout, which
            // writes it as soon as it is ticked.
            if (GetDontShowAgain(popUpType) == true)
            {
                tcsBool.SetResult(GetRememberValue(popUpType));
                // The task is taken before the field is cleared so the caller still gets the
                // completed task; the field goes back to null as though no pop-up opened.
                var rememberedTask = tcsBool.Task;
                tcsBool = null;
                return rememberedTask;
            }

            ContentView contentView = NewContentView();

            Frame frame = NewFrame();
            frame.FadeTo(0, 0);
            StackLayout contentStack = new StackLayout();
            StackLayout labelStack = new StackLayout();

            Label messageLabel = new Label { HorizontalTextAlignment = TextAlignment.Center };
            FormattedString formattedString = new FormattedString();
            formattedString.Spans.Add(NewSpan(message));

            Button okButton = NewButton(okButtonText);
            okButton.Clicked += (s, e) =>
            {
                // The flag is read when the button is pressed. A ticked checkbox has already
                // stored true, so the choice is saved. Example: the user ticks the box and presses
                // cancel, so RememberValue becomes false, and later calls return false without
                // showing the pop-up.
                if (GetDontShowAgain(popUpType) == true)
                {
                    SetRememberValue(true, popUpType);
                }
                tcsBool.SetResult(true);
                tcsBool = null;

                pageContent.Children.Remove(contentView);
            };

            Button cancelButton = NewButton(cancelButtonText);
            cancelButton.Clicked += (s, e) =>
            {
                if (GetDontShowAgain(popUpType) == true)
                {
                    SetRememberValue(false, popUpType);
                }
                tcsBool.SetResult(false);
                tcsBool = null;

                pageContent.Children.Remove(contentView);
            };

            messageLabel.FormattedText = formattedString;

            if (!string.IsNullOrWhiteSpace(headerText))
            {
                Label headerLabel = NewHeaderLabel(headerText);
                labelStack.Children.Add(headerLabel);
            }

            labelStack.Children.Add(messageLabel);
            labelStack.Children.Add(NewButtonStackLayout(okButton, cancelButton, null, btnStackOrientation));

            labelStack.Children.Add(NewDontShowAgainRememberStackLayout(popUpType));

            contentStack.Children.Add(labelStack);

            frame.Content = contentStack;

            contentView.Content = frame;


            pageContent.Children.Add(contentView);

            new Task(() =>
            {
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    await frame.FadeTo(1, 200);
                });
            }).Start();

            return tcsBool.Task;
        }

        /// <summary>
        /// Asks to confirm deleting a photo and shows its thumbnail, loaded from the file path at
        /// 200x200 with aspect fit. "Delete" completes with true and "Cancel" with false.
        /// </summary>
        public static Task<bool> ConfirmDeletePhoto(AbsoluteLayout pageContent, string photoThumbPath)
        {
            tcsBool = new TaskCompletionSource<bool>();

            ContentView contentView = NewContentView();

            Frame frame = NewFrame();
            frame.FadeTo(0, 0);
            StackLayout contentStack = new StackLayout();
            StackLayout labelStack = new StackLayout()
            {
                Margin = 30
            };

            Label messageLabel = new Label { HorizontalTextAlignment = TextAlignment.Center };
            FormattedString formattedString = new FormattedString();
            formattedString.Spans.Add(NewSpan("Are you sure you want to delete the following photo?"));

            Image photoToDelete = new Image
            {
                WidthRequest = 200,
                HeightRequest = 200,
                Aspect = Aspect.AspectFit,
                Source = ImageSource.FromFile(photoThumbPath)
            };

            Button okButton = NewButton("Delete");
            okButton.Clicked += (s, e) =>
            {
                tcsBool.SetResult(true);
                tcsBool = null;

                pageContent.Children.Remove(contentView);
            };

            Button cancelButton = NewButton("Cancel");
            cancelButton.Clicked += (s, e) =>
            {
                tcsBool.SetResult(false);
                tcsBool = null;

                pageContent.Children.Remove(contentView);
            };

            messageLabel.FormattedText = formattedString;

            labelStack.Children.Add(messageLabel);
            labelStack.Children.Add(photoToDelete);
            // The button orientation is not passed, so the buttons use the default Horizontal
            // layout.
            labelStack.Children.Add(NewButtonStackLayout(okButton, cancelButton, null));

            contentStack.Children.Add(labelStack);

            frame.Content = contentStack;

            contentView.Content = frame;


            pageContent.Children.Add(contentView);

            new Task(() =>
            {
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    await frame.FadeTo(1, 200);
                });
            }).Start();

            return tcsBool.Task;
        }

        /// <summary>
        /// Shows each unlocked photo from an embedded resource. The resource name is
        /// "AlraFen.Images." + item + ".jpg", so every item must match an embedded file
        /// name. Completes with true for "Unlock More!" and false for "Close".
        /// </summary>
        public static Task<bool> CongratulationsTwoNewPhotos(AbsoluteLayout pageContent, List<string> newPhotos, bool lastOne)
        {
            tcsBool = new TaskCompletionSource<bool>();

            ContentView contentView = NewContentView();

            Frame frame = NewFrame();
            frame.FadeTo(0, 0);
            StackLayout contentStack = new StackLayout();
            StackLayout labelStack = new StackLayout()
            {
                Margin = 30
            };

            Label messageLabel = new Label { HorizontalTextAlignment = TextAlignment.Center };
            FormattedString formattedString = new FormattedString();
            // With lastOne true, the message says every photo is unlocked. Otherwise it shows the
            // count, for example 2 items give "You Unlocked 2 Photos!".
            if (lastOne == true)
            {
                formattedString.Spans.Add(NewSpan("Congratulations...\nYou Unlocked All Of The Locked Photos!"));
            }
            else
            {
                formattedString.Spans.Add(NewSpan(string.Format("Congratulations...\nYou Unlocked {0} Photos!", newPhotos.Count)));
            }

            StackLayout stackArea = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal
            };

            // Each photo is a 125x125 aspect-fit image in a horizontal stack. The stack sits
            // inside a horizontal ScrollView, so more photos than fit across the frame can be
            // scrolled.
            foreach (var item in newPhotos)
            {
                Image unlockedPhoto = new Image
                {
                    WidthRequest = 125,
                    HeightRequest = 125,
                    Aspect = Aspect.AspectFit,
                    Source = ImageSource.FromResource("AlraFen.Images." + item + ".jpg"),
                    HorizontalOptions = LayoutOptions.CenterAndExpand
                };

                stackArea.Children.Add(unlockedPhoto);

            }
            var scrollView = new ScrollView()
            {
                Orientation = ScrollOrientation.Horizontal,
                Content = stackArea
            };


            messageLabel.FormattedText = formattedString;
            labelStack.Children.Add(messageLabel);
            // Despite its variable name, this button reads "Unlock More!" and completes with true;
            // yesButton reads "Close" and completes with false.
            Button noButton = NewButton("Unlock More!");
            noButton.Clicked += (s, e) =>
            {
                tcsBool.SetResult(true);
                tcsBool = null;

                pageContent.Children.Remove(contentView);
            };

            Button yesButton = NewButton("Close");
            yesButton.Clicked += (s, e) =>
            {
                tcsBool.SetResult(false);
                tcsBool = null;

                pageContent.Children.Remove(contentView);
            };

            contentStack.Children.Add(labelStack);
            contentStack.Children.Add(scrollView);
            // When lastOne is true, only the Close button is shown, so the task can only complete
            // with false. Otherwise the prompt label and both buttons are added.
            if (lastOne == true)
            {
                contentStack.Children.Add(yesButton);
            }
            else
            {
                contentStack.Children.Add(NewMessageLabel("Would you like to watch another short video to unlock 2 additional photos?"));
                contentStack.Children.Add(NewButtonStackLayout(noButton, yesButton, null));

            }
            frame.Content = contentStack;

            contentView.Content = frame;


            pageContent.Children.Add(contentView);

            new Task(() =>
            {
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    await frame.FadeTo(1, 200);
                });
            }).Start();

            return tcsBool.Task;
        }

        /// <summary>
        /// Information message with a "Don't show this message again." checkbox and an OK button
        /// that completes with true. If the flag is already set for this popUpType, an
        /// already-completed true task is returned and nothing is shown.
        /// </summary>
        public static Task<bool> GeneralDontShowAgain(AbsoluteLayout pageContent, PopUpTypeEnum popUpType, string headerText, string message)
        {
            tcsBool = new TaskCompletionSource<bool>();

            if (GetDontShowAgain(popUpType) == true)
            {
                tcsBool.SetResult(true);
                var skippedTask = tcsBool.Task;
                tcsBool = null;
                return skippedTask;
            }

            ContentView contentView = NewContentView();

            Frame frame = NewFrame();
            frame.FadeTo(0, 0);
            StackLayout contentStack = new StackLayout();
            StackLayout labelStack = new StackLayout();

            Label messageLabel = new Label { HorizontalTextAlignment = TextAlignment.Start };
            FormattedString formattedString = new FormattedString();
            formattedString.Spans.Add(NewSpan(message));

            Button okButton = NewButton("OK");
            okButton.Clicked += (s, e) =>
            {
                tcsBool.SetResult(true);
                tcsBool = null;

                pageContent.Children.Remove(contentView);
            };



            messageLabel.FormattedText = formattedString;

            if (!string.IsNullOrWhiteSpace(headerText))
            {
                Label headerLabel = NewHeaderLabel(headerText);
                labelStack.Children.Add(headerLabel);
            }

            labelStack.Children.Add(messageLabel);
            // The checkbox writes the flag on every change, before OK is pressed. Ticking it and
            // then pressing OK is enough to skip this pop-up on later calls.
            labelStack.Children.Add(NewDontShowAgainStackLayout(popUpType));
            labelStack.Children.Add(okButton);

            contentStack.Children.Add(labelStack);

            frame.Content = contentStack;

            contentView.Content = frame;


            pageContent.Children.Add(contentView);

            new Task(() =>
            {
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    await frame.FadeTo(1, 200);
                });
            }).Start();

            return tcsBool.Task;
        }

        /// <summary>
        /// Shows a short coloured banner and removes it by itself. Because the method is async
        /// void, callers cannot await it; each call returns at the first await. The banner fades in
        /// over 100 ms, stays 200 ms, then fades out over 1000 ms, so it is on screen about 1.3
        /// seconds.
        /// </summary>
        public static async void TimedMessage(AbsoluteLayout pageContent, string color, string message)
        {
            // A bool popup that is still pending keeps its source in the field.
            var timedTcs = new TaskCompletionSource<bool>();
            // When no bool pop-up is pending, the banner registers its own source. PopUpIsOpen is
            // then true for the banner's lifetime, and OptionsCancel returns "" during that time.
            if (tcsBool == null || tcsBool.Task.IsCompleted)
            {
                tcsBool = timedTcs;
            }

            ContentView contentView = NewContentView();
            contentView.BackgroundColor = Color.Transparent;

            Frame frame = NewFrame();
            frame.FadeTo(0, 0);

            // The colour argument is parsed as a hex colour string; the frame gets a white border
            // and the message is white text at size 20.
            frame.BackgroundColor = Color.FromHex(color);
            frame.BorderColor = Color.White;

            StackLayout contentStack = new StackLayout();

            StackLayout labelStack = new StackLayout()
            {
                Margin = 30
            };

            Label messageLabel = NewMessageLabel(message);
            messageLabel.FontSize = 20;
            messageLabel.TextColor = Color.White;
            labelStack.Children.Add(messageLabel);

            contentStack.Children.Add(labelStack);

            frame.Content = contentStack;

            contentView.Content = frame;


            pageContent.Children.Add(contentView);

            await frame.FadeTo(1, 100);

            await Task.Delay(200);

            await frame.FadeTo(0, 1000);

            // TrySetResult is used because SetDefaultResultsFrorAllTCS may already have completed
            // this source through tcsBool; a plain SetResult would then throw.
            timedTcs.TrySetResult(true);
            // The field is cleared only if it still holds this banner's source, so a bool pop-up
            // opened during the banner keeps its pending source.
            if (tcsBool == timedTcs)
            {
                tcsBool = null;
            }

            pageContent.Children.Remove(contentView);
        }

        /// <summary>
        /// The Preferences key is "DontShowAgain" followed by the enum member name, so each
        /// PopUpTypeEnum value has its own flag that persists across app runs.
        /// </summary>
        public static void SetDontShowAgain(bool value, PopUpTypeEnum popUpType)
        {
            Preferences.Set("DontShowAgain" + popUpType.ToString(), value);
        }

        public static bool GetDontShowAgain(PopUpTypeEnum popUpType)
        {
            // A missing key reads as false, so every pop-up type is shown until its checkbox has
            // been ticked.
            return Preferences.Get("DontShowAgain" + popUpType.ToString(), false);
        }

        /// <summary>
        /// Stores the answer that OkCancelRemember returns once the DontShowAgain flag for the same
        /// type is set; the key is "RememberValue" plus the enum name.
        /// </summary>
        public static void SetRememberValue(bool value, PopUpTypeEnum popUpType)
        {
            Preferences.Set("RememberValue" + popUpType.ToString(), value);
        }

        public static bool GetRememberValue(PopUpTypeEnum popUpType)
        {
            // With no stored value this gives false, so a remembered pop-up without a saved choice
            // acts as a cancel.
            return Preferences.Get("RememberValue" + popUpType.ToString(), false);
        }



        #region Private Properties
        /// <summary>
        /// Builds an image that stretches over the whole AbsoluteLayout at the given opacity, using
        /// the same proportional full-size bounds as NewContentView.
        /// </summary>
        static Image NewBackgroundBlurImage(double opacityLevel)
        {
            var image = new Image
            {
                Source = ImageSource.FromResource("AlraFen.Images.BlurOverlay.jpg"),
                Opacity = opacityLevel,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Aspect = Aspect.Fill
            };

            AbsoluteLayout.SetLayoutBounds(image, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(image, AbsoluteLayoutFlags.All);

            return image;
        }

        /// <summary>
        /// Creates the full-page overlay every pop-up is built on. The background "#99000000" is
        /// ARGB black with alpha 0x99, about 60% opaque, which dims the page. ClassId is set to
        /// "DisplayPopUp" on every overlay, and the 20-unit side padding keeps the frame off the
        /// screen edges.
        /// </summary>
        static ContentView NewContentView()
        {
            var contentView = new ContentView
            {
                ClassId = typeof(DisplayPopUp).Name,
                IsVisible = true,
                Padding = new Thickness(20, 0),
                BackgroundColor = Color.FromHex("#99000000")
            };

            // With AbsoluteLayoutFlags.All, the rectangle (0, 0, 1, 1) is read as fractions of the
            // layout, so the overlay starts at the top-left corner and covers the full width and
            // height.
            AbsoluteLayout.SetLayoutBounds(contentView, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(contentView, AbsoluteLayoutFlags.All);

            return contentView;
        }

        static Label NewMessageLabel(string labelText = "")
        {
            var label = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };

            // A null, empty or whitespace argument leaves Text unset, which lets callers fill the
            // label through FormattedText instead.
            if (!string.IsNullOrWhiteSpace(labelText))
            {
                label.Text = labelText;
            }

            return label;
        }

        /// <summary>
        /// Bold, underlined black header with a 10-unit bottom margin. Horizontal placement
        /// defaults to StartAndExpand unless the caller passes other options, as OptionsCancel does
        /// with CenterAndExpand.
        /// </summary>
        static Label NewHeaderLabel(string headerText, LayoutOptions? passedInLayoutOptions = null)
        {
            LayoutOptions layoutOption = LayoutOptions.StartAndExpand;
            if (passedInLayoutOptions != null)
            {
                //overwrite the default
                layoutOption = (LayoutOptions)passedInLayoutOptions;
            }

            return new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = layoutOption,
                Text = headerText,
                Margin = new Thickness(0, 0, 0, 10),
                TextColor = Color.Black,

                TextDecorations = TextDecorations.Underline,
            };

        }

        static Entry NewEntry(string placeHolderText)
        {
            // Text keyboard, fills the row, and shows a clear button only while the user is
            // editing.
            return new Entry
            {
                Placeholder = placeHolderText,
                Keyboard = Keyboard.Text,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                ClearButtonVisibility = ClearButtonVisibility.WhileEditing
            };

        }

        static Picker NewPicker(string pickerPlaceHolderText)
        {
            // The placeholder text becomes the picker's Title, and the picker fills the row
            // horizontally.
            return new Picker
            {
                Title = pickerPlaceHolderText,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

        }

        static Frame NewFrame()
        {
            // Shared card style: 20-unit padding, 25-unit rounded corners, full width, vertically
            // centred in the overlay. Callers that want another position override VerticalOptions
            // or HorizontalOptions after creating it.
            return new Frame
            {
                Padding = new Thickness(20, 20),
                CornerRadius = 25,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center
            };
        }

        static Span NewSpan(string text, FontAttributes fontAttribute = FontAttributes.None)
        {
            // The size comes from the platform's Small named size for labels, so message text
            // follows the device's font scale; the text colour is black.
            return new Span
            {
                Text = text,
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                TextColor = Color.Black,
                FontAttributes = fontAttribute
            };

        }

        /// <summary>
        /// The returned span opens the URL through Launcher when tapped. The Uri is built only at
        /// tap time, so a malformed url throws then, not when the span is created.
        /// </summary>
        static Span NewHyperLinkSpan(string url, string linkText)
        {
            var spanText = new Span
            {
                Text = linkText,
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                TextColor = Color.Blue,
                TextDecorations = TextDecorations.Underline
            };

            spanText.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() => Launcher.OpenAsync(new System.Uri(url)))
            });

            return spanText;
        }

        static StackLayout NewDontShowAgainRememberStackLayout(PopUpTypeEnum popUpType)
        {
            var stackLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(0, 30, 0, 5)
            };

            var remember = new Label
            {
                Text = "Remember my choice.",
                VerticalTextAlignment = TextAlignment.Center,
                TextColor = Color.Black
            };

            var dontShowCheckBox = new CheckBox();
            // Every check or uncheck writes the DontShowAgain flag for this type straight away.
            // Unchecking writes false, so OkCancelRemember's handlers then skip saving a remember
            // value.
            dontShowCheckBox.CheckedChanged += (s, e) =>
            {
                SetDontShowAgain(e.Value, popUpType);
            };

            stackLayout.Children.Add(dontShowCheckBox);
            stackLayout.Children.Add(remember);

            return stackLayout;
        }

        /// <summary>
        /// Same checkbox behaviour and the same preference key as the remember variant; only the
        /// label text differs.
        /// </summary>
        static StackLayout NewDontShowAgainStackLayout(PopUpTypeEnum popUpType)
        {
            var stackLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(0, 30, 0, 5)
            };

            var dontShow = new Label
            {
                Text = "Don't show this message again.",
                VerticalTextAlignment = TextAlignment.Center,
                TextColor = Color.Black
            };

            var dontShowCheckBox = new CheckBox();
            dontShowCheckBox.CheckedChanged += (s, e) =>
            {
                SetDontShowAgain(e.Value, popUpType);
            };

            stackLayout.Children.Add(dontShowCheckBox);
            stackLayout.Children.Add(dontShow);

            return stackLayout;
        }

        /// <summary>
        /// buttonText must not be null, since Contains is called on it. Text containing a line
        /// break gets a height of 50 instead of 30, and CornerRadius is half the height (15 or 25),
        /// which gives pill-shaped ends.
        /// </summary>
        static Button NewButton(string buttonText)
        {
            int height = 30;
            if (buttonText.Contains("\n"))
            {
                height = 50;
            }

            var button =  new Button
            {
                Text = buttonText,
                Margin = new Thickness(0, 10, 0, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = height,
                CornerRadius = height / 2,
                BorderColor = Color.DarkGray,
                BorderWidth = 1,
                BackgroundColor = Color.FromHex("#e8e8e8"),
                Padding = new Thickness(10, 0, 10, 0)
            };


            // Only a button whose text is exactly "OK" (case-sensitive) gets a 60-unit width
            // request; all others size from FillAndExpand.
            List<string> wideButtons = new List<string> { "OK", "OK" };
            if (wideButtons.Contains(buttonText))
            {
                button.WidthRequest = 60;
            }

            return button;
        }

        /// <summary>
        /// Puts two required buttons and an optional third into one row or column with a 20-unit
        /// top margin. Each button's HorizontalOptions is changed to CenterAndExpand, replacing the
        /// FillAndExpand set by NewButton, so the buttons share the space evenly.
        /// </summary>
        static StackLayout NewButtonStackLayout(Button button1, Button button2, Button button3, StackOrientation stackOrientation = StackOrientation.Horizontal)
        {
            var stackLayout =  new StackLayout
            {
                Orientation = stackOrientation,
                Margin = new Thickness(0, 20, 0, 5)
            };

            button1.HorizontalOptions = LayoutOptions.CenterAndExpand;
            button2.HorizontalOptions = LayoutOptions.CenterAndExpand;

            stackLayout.Children.Add(button1);
            stackLayout.Children.Add(button2);

            // A null third button is skipped, which is how every caller in this class gets a
            // two-button layout.
            if (button3 != null)
            {
                button3.HorizontalOptions = LayoutOptions.CenterAndExpand;
                stackLayout.Children.Add(button3);
            }

            return stackLayout;
        }
        #endregion
    }
}
