/*
 * Builds modal pop-ups in code on top of a page's AbsoluteLayout and hands each answer back to the
 * caller as a Task. Each Show method stores a new TaskCompletionSource in one of the static tcs
 * fields and returns that source's Task. Most of them also add a full-page backdrop ContentView
 * holding a rounded Frame to pageContent, and their button, entry or tap handlers later set the
 * result and remove the backdrop. Because the sources live in static fields, one pending popup per
 * result type is tracked at a time, and PopUpIsOpen and SetDefaultResultsFrorAllTCS read these
 * fields to detect or release open popups. Don't-show-again flags and remembered choices are kept
 * in Xamarin.Essentials Preferences under keys built from PopUpTypeEnum names.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using AlraFen.Enums;
using AlraFen.Models;
using AlraFen.Services.DisplayPopUpViews;
using AlraFen.TabbedPagePackingList;
using AlraFen.TabbedPagePackingList.Models;
using AlraFen.TabbedPagePackingList.ViewCells;
using Xamarin.Essentials;
using Xamarin.Forms;
using static AlraFen.TabbedPagePackingList.PackingListService;

namespace AlraFen.Services
{
    /// <summary>
    /// Holds only static members, so every page shares the same pending-result fields, and a popup
    /// opened on one page is seen by PopUpIsOpen everywhere.
    /// </summary>
    public class DisplayPopUp
    {
        /// <summary>
        /// Shared by every popup that returns a bool. The click handlers read this field when they
        /// run, not a copy taken when the popup was built, so they complete whichever source the
        /// field holds at that moment.
        /// </summary>
        public static TaskCompletionSource<bool> tcsBool;
        /// <summary>
        /// Written by EntryOkCancel and OptionsCancel. A null result from EntryOkCancel means
        /// cancel, while OptionsCancel uses an empty string for a dismissal.
        /// </summary>
        public static TaskCompletionSource<string> tcsString;
        /// <summary>
        /// Completed with a filled AddItemToGroupResponse on OK or Enter, or with null on cancel.
        /// </summary>
        public static TaskCompletionSource<AddItemToGroupResponse> tcsAddItemToGroupResponse;
        /// <summary>
        /// Completed with a filled EditItemResponse on OK or Enter, or with null on cancel.
        /// </summary>
        public static TaskCompletionSource<EditItemResponse> tcsEditItemResponse;
        public static TaskCompletionSource<List<string>> tcsListString;
        public static bool PopUpIsOpen
        {
            // Counts a popup as open while any of tcsString, tcsBool, tcsAddItemToGroupResponse or
            // tcsListString exists and has not reached RanToCompletion. For example, after
            // GeneralOk returns and before its button is pressed, tcsBool.Task is still waiting,
            // so this returns true. Once the button sets the result, it returns false again.
            get
            {
                return !((tcsString == null || tcsString.Task.Status == TaskStatus.RanToCompletion) &&
                        (tcsBool == null || tcsBool.Task.Status == TaskStatus.RanToCompletion) &&
                        (tcsAddItemToGroupResponse == null || tcsAddItemToGroupResponse.Task.Status == TaskStatus.RanToCompletion) &&
                        (tcsListString == null || tcsListString.Task.Status == TaskStatus.RanToCompletion));
            }
        }
        /// <summary>
        /// Releases every pending popup among the same four sources with a neutral answer (false
        /// for bool, null for the others) so that awaiting callers resume. Sources that are null or
        /// already finished are left alone. The backdrop views are not removed here.
        /// </summary>
        public static void SetDefaultResultsFrorAllTCS()
        {
            if (tcsBool != null && tcsBool.Task.Status != TaskStatus.RanToCompletion)
            {
                tcsBool.TrySetResult(false);
            }
            if (tcsString != null && tcsString.Task.Status != TaskStatus.RanToCompletion)
            {
                tcsString.TrySetResult(null);
            }
            if (tcsAddItemToGroupResponse != null && tcsAddItemToGroupResponse.Task.Status != TaskStatus.RanToCompletion)
            {
                tcsAddItemToGroupResponse.TrySetResult(null);
            }
            if (tcsListString != null && tcsListString.Task.Status != TaskStatus.RanToCompletion)
            {
                tcsListString.TrySetResult(null);
            }
        }

        #region New Show Popup's

        /// <summary>
        /// Shows the purchase overlay and returns a task. That task finishes only when something
        /// sets a result on the public tcsBool field, for example SetDefaultResultsFrorAllTCS,
        /// because this method attaches no handler of its own.
        /// </summary>
        public static Task<bool> PurchaseApp(AbsoluteLayout pageContent)
        {
            tcsBool = new TaskCompletionSource<bool>();

            PurchaseOverlayView purchaseOverlayView = new PurchaseOverlayView();
            pageContent.Children.Add(purchaseOverlayView);

            return tcsBool.Task;
        }
        /// <summary>
        /// Shows a message with a single button. The returned task always resolves to true, and
        /// only when that button is pressed.
        /// </summary>
        public static Task<bool> GeneralOk(AbsoluteLayout pageContent, string headerText, string message, string buttonText)
        {
            tcsBool = new TaskCompletionSource<bool>();

            ContentView contentView = NewContentView();

            Frame frame = NewFrame();
            // Makes the frame invisible at once, before it is added to the page, so that the fade
            // started further down animates it from 0 to full opacity instead of flashing it
            // first.
            frame.FadeTo(0, 0);

            StackLayout stackLayout0 = new StackLayout();
            StackLayout stackLayout1 = new StackLayout { Margin = 30 };

            Label messageLabel = NewMessageLabel();
            FormattedString formattedString = new FormattedString();
            formattedString.Spans.Add(NewSpan(message));
            Button okButton = NewButton(buttonText);
            // Sets the result before removing the backdrop. An awaiting caller therefore resumes
            // even if the removal is reached later.
            okButton.Clicked += (s, e) => {
                tcsBool.TrySetResult(true);
                pageContent.Children.Remove(contentView);
            };

            messageLabel.FormattedText = formattedString;

            // A blank or whitespace header is skipped entirely, so the layout then starts with the
            // message label.
            if (!string.IsNullOrWhiteSpace(headerText))
            {
                Label headerLabel = NewHeaderLabel(headerText);
                stackLayout1.Children.Add(headerLabel);
            }

            stackLayout1.Children.Add(messageLabel);
            stackLayout1.Children.Add(okButton);

            stackLayout0.Children.Add(stackLayout1);

            frame.Content = stackLayout0;
            contentView.Content = frame;

            pageContent.Children.Add(contentView);

            // The fade is started from a thread-pool Task, but FadeTo runs through
            // BeginInvokeOnMainThread because view animations must run on the UI thread. The
            // method does not wait for the 200 ms fade and returns the pending task right away.
            Task fade = new Task(() =>
            {
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    await frame.FadeTo(1, 200);
                });
            });
            fade.Start();

            return tcsBool.Task;
        }
        /// <summary>
        /// Two-button variant: OK resolves true and cancel resolves false. btnStackOrientation is
        /// passed to NewButtonStackLayout, so Vertical stacks the two buttons instead of placing
        /// them side by side.
        /// </summary>
        public static Task<bool> GeneralOkCancel(AbsoluteLayout pageContent, string headerText, string message, string okButtonText, string cancelButtonText, StackOrientation btnStackOrientation = StackOrientation.Horizontal)
        {
            tcsBool = new TaskCompletionSource<bool>();

            ContentView contentView = NewContentView();

            Frame frame = NewFrame();
            frame.FadeTo(0, 0);

            StackLayout stackLayout0 = new StackLayout();
            StackLayout stackLayout1 = new StackLayout();

            Label messageLabel = new Label { HorizontalTextAlignment = TextAlignment.Center };
            FormattedString formattedString = new FormattedString();
            formattedString.Spans.Add(NewSpan(message));
            Button okButton = NewButton(okButtonText);
            okButton.Clicked += (s, e) => {
                tcsBool.TrySetResult(true);
                pageContent.Children.Remove(contentView);
            };
            Button cancelButton = NewButton(cancelButtonText);
            cancelButton.Clicked += (s, e) => {
                tcsBool.TrySetResult(false);
                pageContent.Children.Remove(contentView);
            };

            messageLabel.FormattedText = formattedString;

            if (!string.IsNullOrWhiteSpace(headerText))
            {
                Label headerLabel = NewHeaderLabel(headerText);
                stackLayout1.Children.Add(headerLabel);
            }

            stackLayout1.Children.Add(messageLabel);
            stackLayout1.Children.Add(NewButtonStackLayout(okButton, cancelButton, null, btnStackOrientation));

            stackLayout0.Children.Add(stackLayout1);

            frame.Content = stackLayout0;
            contentView.Content = frame;

            pageContent.Children.Add(contentView);

            Task fade = new Task(() => {
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    await frame.FadeTo(1, 200);
                });
            });
            fade.Start();


            return tcsBool.Task;
        }
        /// <summary>
        /// Shows a tappable list of predefined groups with a single OK button. The task resolves
        /// only to true, after the chosen groups have been applied through SetAllListsToPredefined.
        /// </summary>
        public static Task<bool> SelectGroupsToPreFillListItems(AbsoluteLayout pageContent, string headerText, string message, string okButtonText)
        {
            tcsBool = new TaskCompletionSource<bool>();

            ContentView contentView = NewContentView();

            Frame frame = NewFrame();
            frame.FadeTo(0, 0);

            StackLayout stackLayout0 = new StackLayout();
            StackLayout stackLayout1 = new StackLayout();

            Label messageLabel = new Label { HorizontalTextAlignment = TextAlignment.Center };
            FormattedString formattedString = new FormattedString();
            formattedString.Spans.Add(NewSpan(message));

            // Each PreFillListItemsModel row is drawn by PrefillViewCell. Tapping a row flips its
            // Selected flag on the model object itself, so the state survives until OK reads the
            // same list back.
            List<PreFillListItemsModel> listitems = PreDefinedPackingListItems.GetAllGroupsList();
            ListView listView = new ListView();
            listView.ItemTemplate = new DataTemplate(typeof(PrefillViewCell));
            listView.SeparatorVisibility = SeparatorVisibility.None;
            listView.HasUnevenRows = true;
            listView.ItemsSource = listitems;
            // A null item can arrive when the selection is cleared, so it is ignored rather than
            // cast.
            listView.ItemTapped += (s, e) =>
            {
                if (e.Item == null)
                {
                    return;
                }
                PreFillListItemsModel model = e.Item as PreFillListItemsModel;
                // Clearing SelectedItem after toggling removes the list's own highlight and lets
                // the same row be tapped again to toggle it back. For example, tap once to select,
                // tap again to deselect.
                model.Selected = !model.Selected;
                ((ListView)s).SelectedItem = null;
            };

            Button okButton = NewButton(okButtonText);
            okButton.Clicked += (s, e) => {
                // The cast succeeds because ItemsSource was assigned a List<PreFillListItemsModel>
                // above. The models carry the Selected flags toggled by the taps.
                SetAllListsToPredefined((List<PreFillListItemsModel>)listView.ItemsSource);
                tcsBool.TrySetResult(true);
                pageContent.Children.Remove(contentView);
            };


            messageLabel.FormattedText = formattedString;

            if (!string.IsNullOrWhiteSpace(headerText))
            {
                Label headerLabel = NewHeaderLabel(headerText);

                stackLayout1.Children.Add(headerLabel);
            }

            stackLayout1.Children.Add(messageLabel);
            stackLayout1.Children.Add(listView);
            stackLayout1.Children.Add(okButton);

            stackLayout0.Children.Add(stackLayout1);

            frame.Content = stackLayout0;
            // Top-aligning the frame with a 10 unit margin above and below leaves room for a list
            // taller than the centred layout would allow.
            frame.VerticalOptions = LayoutOptions.Start;
            frame.Margin = new Thickness(0, 10, 0, 10);
            contentView.Content = frame;

            pageContent.Children.Add(contentView);

            Task fade = new Task(() => {
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    await frame.FadeTo(1, 200);
                });
            });
            fade.Start();


            return tcsBool.Task;
        }
        /// <summary>
        /// Asks for one line of text. OK or the keyboard's Completed event resolves with
        /// entry.Text, which can be an empty string, and cancel resolves with null, so callers must
        /// test for null to detect cancel. textValue pre-fills the field, for example when
        /// renaming. This popup has no fade-in.
        /// </summary>
        public static Task<string> EntryOkCancel(AbsoluteLayout pageContent, string headerText, string message, string placeHolderText, string okButtonText, string cancelButtonText, StackOrientation btnStackOrientation = StackOrientation.Horizontal, string textValue = "")
        {
            tcsString = new TaskCompletionSource<string>();

            ContentView contentView = NewContentView();

            Frame frame = NewFrame();

            StackLayout stackLayout0 = new StackLayout();
            StackLayout stackLayout1 = new StackLayout();

            Label messageLabel = new Label { HorizontalTextAlignment = TextAlignment.Center };
            FormattedString formattedString = new FormattedString();
            formattedString.Spans.Add(NewSpan(message));
            Entry entry = NewEntry(placeHolderText, textValue);
            // Pressing Enter on the keyboard acts the same as the OK button.
            entry.Completed += (s, e) => {
                tcsString.TrySetResult(entry.Text);
                pageContent.Children.Remove(contentView);
            };
            Button okButton = NewButton(okButtonText);
            okButton.Clicked += (s, e) => {
                tcsString.TrySetResult(entry.Text);
                pageContent.Children.Remove(contentView);
            };
            Button cancelButton = NewButton(cancelButtonText);
            cancelButton.Clicked += (s, e) => {
                tcsString.TrySetResult(null);
                pageContent.Children.Remove(contentView);
            };

            messageLabel.FormattedText = formattedString;

            if (!string.IsNullOrWhiteSpace(headerText))
            {
                Label headerLabel = NewHeaderLabel(headerText);
                stackLayout1.Children.Add(headerLabel);
            }

            stackLayout1.Children.Add(messageLabel);
            stackLayout1.Children.Add(entry);
            stackLayout1.Children.Add(NewButtonStackLayout(okButton, cancelButton, null, btnStackOrientation));

            stackLayout0.Children.Add(stackLayout1);

            frame.Content = stackLayout0;
            // The frame is pinned 70 units from the top instead of centred, which keeps the entry
            // higher on the screen.
            frame.VerticalOptions = LayoutOptions.Start;
            frame.Margin = new Thickness(0, 70, 0, 0);
            contentView.Content = frame;

            pageContent.Children.Add(contentView);
            // Focus is requested only after the backdrop has been added to the page, so the entry
            // is already part of the page when it asks for the keyboard.
            entry.Focus();


            return tcsString.Task;
        }
        /// <summary>
        /// Asks for a group from the picker plus a new item name, and returns both in one response.
        /// Cancel resolves null. OK and Enter do not close the popup until a group has been chosen.
        /// </summary>
        public static Task<AddItemToGroupResponse> AddItemToGroupEntryOkCancel(AbsoluteLayout pageContent, List<string> pickerList, string pickerPlaceHolderText, string pickerSelectedItem, string headerText, string message, string entryPlaceHolderText, string okButtonText, string cancelButtonText, StackOrientation btnStackOrientation = StackOrientation.Horizontal)
        {
            // One response object is created per call and filled only at the moment of a
            // successful OK or Enter, so the caller receives the values present at that instant.
            AddItemToGroupResponse response = new AddItemToGroupResponse();
            tcsAddItemToGroupResponse = new TaskCompletionSource<AddItemToGroupResponse>();

            ContentView contentView = NewContentView();

            Frame frame = NewFrame();

            StackLayout stackLayout0 = new StackLayout();
            StackLayout stackLayout1 = new StackLayout();

            Label messageLabel = new Label { HorizontalTextAlignment = TextAlignment.Center };
            FormattedString formattedString = new FormattedString();
            formattedString.Spans.Add(NewSpan(message));
            Picker picker = NewPicker(pickerPlaceHolderText);
            picker.ItemsSource = pickerList;
            // A preselected group is applied only when non-blank; otherwise the picker shows its
            // title as a placeholder.
            if (!string.IsNullOrWhiteSpace(pickerSelectedItem))
            {
                picker.SelectedItem = pickerSelectedItem;
            }
            // Choosing a group undoes the red warning colours set by a failed OK, returning the
            // picker to its normal look.
            picker.SelectedIndexChanged += (s, e) => {
                picker.BackgroundColor = Color.Transparent;
                picker.TextColor = Color.Black;
                picker.TitleColor = Color.Gray;
            };
            Entry entry = NewEntry(entryPlaceHolderText, "");
            entry.Completed += (s, e) => {
                // Without a selected group the popup stays open and the task stays pending. The
                // picker is tinted to show what is missing, and the user can correct it and press
                // OK again.
                if (picker.SelectedItem == null)
                {
                    picker.BackgroundColor = Color.PapayaWhip;
                    picker.TitleColor = Color.Red;
                }
                else
                {
                    response.SelectedGroupName = picker.SelectedItem.ToString();
                    response.AddedItemName = entry.Text;
                    tcsAddItemToGroupResponse.TrySetResult(response);
                    pageContent.Children.Remove(contentView);
                }
            };
            Button okButton = NewButton(okButtonText);
            okButton.Clicked += (s, e) => {
                if (picker.SelectedItem == null)
                {
                    picker.BackgroundColor = Color.PapayaWhip;
                    picker.TitleColor = Color.Red;
                }
                else
                {
                    response.SelectedGroupName = picker.SelectedItem.ToString();
                    response.AddedItemName = entry.Text;
                    tcsAddItemToGroupResponse.TrySetResult(response);
                    pageContent.Children.Remove(contentView);
                }
            };
            Button cancelButton = NewButton(cancelButtonText);
            cancelButton.Clicked += (s, e) => {
                tcsAddItemToGroupResponse.TrySetResult(null);
                pageContent.Children.Remove(contentView);
            };

            messageLabel.FormattedText = formattedString;

            if (!string.IsNullOrWhiteSpace(headerText))
            {
                Label headerLabel = NewHeaderLabel(headerText);

                stackLayout1.Children.Add(headerLabel);
            }

            stackLayout1.Children.Add(messageLabel);
            stackLayout1.Children.Add(picker);
            stackLayout1.Children.Add(entry);
            stackLayout1.Children.Add(NewButtonStackLayout(okButton, cancelButton, null, btnStackOrientation));

            stackLayout0.Children.Add(stackLayout1);

            frame.Content = stackLayout0;
            frame.VerticalOptions = LayoutOptions.Start;
            frame.Margin = new Thickness(0, 40, 0, 0);
            contentView.Content = frame;

            pageContent.Children.Add(contentView);
            entry.Focus();
            return tcsAddItemToGroupResponse.Task;
        }
        /// <summary>
        /// Edit variant of the add-item popup. The response starts with ItemNameToEdit set to the
        /// current name, and on OK it gets the group and the edited text. Cancel resolves null, and
        /// the same missing-group check blocks OK.
        /// </summary>
        public static Task<EditItemResponse> EditExistngItemNameEntryOkCancel(AbsoluteLayout pageContent, List<string> pickerList, string pickerPlaceHolderText, string pickerSelectedItem, string headerText, string message, string ItemCurrentName, string okButtonText, string cancelButtonText, StackOrientation btnStackOrientation = StackOrientation.Horizontal)
        {
            EditItemResponse response = new EditItemResponse();
            response.ItemNameToEdit = ItemCurrentName;
            tcsEditItemResponse = new TaskCompletionSource<EditItemResponse>();

            ContentView contentView = NewContentView();

            Frame frame = NewFrame();

            StackLayout stackLayout0 = new StackLayout();
            StackLayout stackLayout1 = new StackLayout();

            Label messageLabel = new Label { HorizontalTextAlignment = TextAlignment.Center };
            FormattedString formattedString = new FormattedString();
            formattedString.Spans.Add(NewSpan(message));
            Picker picker = NewPicker(pickerPlaceHolderText);
            picker.ItemsSource = pickerList;
            // The picker is disabled, so the group is shown for context only and stays at
            // pickerSelectedItem; only the name can be changed.
            picker.IsEnabled = false;
            if (!string.IsNullOrWhiteSpace(pickerSelectedItem))
            {
                picker.SelectedItem = pickerSelectedItem;
            }
            picker.SelectedIndexChanged += (s, e) => {
                picker.BackgroundColor = Color.Transparent;
                picker.TextColor = Color.Black;
                picker.TitleColor = Color.Gray;
            };
            // The entry starts with the current name and has no placeholder. If the user clears
            // it, EditedItemName comes back as an empty string.
            Entry entry = NewEntry("", ItemCurrentName);
            entry.Completed += (s, e) => {
                if (picker.SelectedItem == null)
                {
                    picker.BackgroundColor = Color.PapayaWhip;
                    picker.TitleColor = Color.Red;
                }
                else
                {
                    response.SelectedGroupName = picker.SelectedItem.ToString();
                    response.EditedItemName = entry.Text;
                    tcsEditItemResponse.TrySetResult(response);
                    pageContent.Children.Remove(contentView);
                }
            };
            Button okButton = NewButton(okButtonText);
            okButton.Clicked += (s, e) => {
                if (picker.SelectedItem == null)
                {
                    picker.BackgroundColor = Color.PapayaWhip;
                    picker.TitleColor = Color.Red;
                }
                else
                {
                    response.SelectedGroupName = picker.SelectedItem.ToString();
                    response.EditedItemName = entry.Text;
                    tcsEditItemResponse.TrySetResult(response);
                    pageContent.Children.Remove(contentView);
                }
            };
            Button cancelButton = NewButton(cancelButtonText);
            cancelButton.Clicked += (s, e) => {
                tcsEditItemResponse.TrySetResult(null);
                pageContent.Children.Remove(contentView);
            };

            messageLabel.FormattedText = formattedString;

            if (!string.IsNullOrWhiteSpace(headerText))
            {
                Label headerLabel = NewHeaderLabel(headerText);
                stackLayout1.Children.Add(headerLabel);
            }

            stackLayout1.Children.Add(messageLabel);
            stackLayout1.Children.Add(picker);
            stackLayout1.Children.Add(entry);
            stackLayout1.Children.Add(NewButtonStackLayout(okButton, cancelButton, null, btnStackOrientation));

            stackLayout0.Children.Add(stackLayout1);

            frame.Content = stackLayout0;
            frame.VerticalOptions = LayoutOptions.Start;
            frame.Margin = new Thickness(0, 40, 0, 0);

            contentView.Content = frame;

            pageContent.Children.Add(contentView);

            entry.Focus();

            return tcsEditItemResponse.Task;
        }
        /// <summary>
        /// Shows a vertical menu of option buttons. The task resolves with the tapped option's
        /// text, or with an empty string when the dimmed backdrop is tapped.
        /// </summary>
        public static Task<string> OptionsCancel(
            AbsoluteLayout pageContent,
            string headerLabelText,
            List<string> options)
        {
            // When another popup is already pending, no menu is shown and an already-completed
            // task with an empty string is returned. Callers therefore treat an empty string the
            // same as a dismissal.
            if (PopUpIsOpen)
            {
                // No need to return anything by using TaskCompletionSource
                TaskCompletionSource<string> tcsBlank = new TaskCompletionSource<string>();
                tcsBlank.TrySetResult("");
                return tcsBlank.Task;
            }
            else
            {
                tcsString = new TaskCompletionSource<string>();

                ContentView contentView = NewContentView();
                contentView.Padding = new Thickness(5);

                TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
                // The recogniser sits on the backdrop, so a tap outside the option buttons closes
                // the menu with an empty result.
                tapGestureRecognizer.Tapped += (s, e) => {
                    tcsString.TrySetResult("");
                    pageContent.Children.Remove(contentView);
                };

                contentView.GestureRecognizers.Add(tapGestureRecognizer);

                Label headerLabel = NewHeaderLabel(headerLabelText, LayoutOptions.CenterAndExpand);

                Frame frame = NewFrame();
                frame.FadeTo(0, 0);

                StackLayout stackLayout = new StackLayout();

                stackLayout.Children.Add(headerLabel);

                foreach (string opt in options)
                {
                    Button button = NewButton(opt);
                    button.BackgroundColor = Color.Transparent;
                    button.BorderColor = Color.Transparent;
                    // Each handler reads the text from the sender button, so every button returns
                    // its own label without the loop variable being captured. For example, options
                    // {"Edit","Delete"} resolve with "Edit" or "Delete".
                    button.Clicked += (s, e) => {
                        Button btn = s as Button;
                        tcsString.TrySetResult(btn.Text);
                        pageContent.Children.Remove(contentView);
                    };

                    stackLayout.Children.Add(button);
                }

                frame.Content = stackLayout;
                frame.VerticalOptions = LayoutOptions.Start;
                // Pinning the frame to the top-right corner, unlike the centred frame the other
                // popups use, makes it look like a drop-down menu.
                frame.HorizontalOptions = LayoutOptions.End;
                contentView.Content = frame;

                pageContent.Children.Add(contentView);

                Task fade = new Task(() => {
                    MainThread.BeginInvokeOnMainThread(async () =>
                    {
                        await frame.FadeTo(1, 200);
                    });
                });
                fade.Start();


                return tcsString.Task;
            }
        }
        /// <summary>
        /// The PdfOptionsView decides the answer itself: its ClosePdfOptions event passes true when
        /// a PDF should be generated, and that value becomes the task result before the view is
        /// removed.
        /// </summary>
        public static Task<bool> PdfSettingsCancel(AbsoluteLayout pageContent)
        {
            tcsBool = new TaskCompletionSource<bool>();

            PdfOptionsView contentView = new PdfOptionsView();
            contentView.ClosePdfOptions += (bool generatePdf) => {
                tcsBool.TrySetResult(generatePdf);
                pageContent.Children.Remove(contentView);
            };

            pageContent.Children.Add(contentView);

            return tcsBool.Task;
        }
        /// <summary>
        /// Passes the message to a NewFeatureView. The bool carried by its ClosePopUp event becomes
        /// the result, and the view is removed.
        /// </summary>
        public static Task<bool> NewFeatureCancel(AbsoluteLayout pageContent, string message)
        {
            tcsBool = new TaskCompletionSource<bool>();

            NewFeatureView contentView = new NewFeatureView { Message = message };
            contentView.ClosePopUp += (bool close) => {
                tcsBool.TrySetResult(close);
                pageContent.Children.Remove(contentView);
            };

            pageContent.Children.Add(contentView);

            return tcsBool.Task;
        }
        /// <summary>
        /// Unlike the other popups, this one fades in the whole ChooseColorView instead of an inner
        /// frame.
        /// </summary>
        public static Task<bool> ChangeColorCancel(AbsoluteLayout pageContent)
        {
            tcsBool = new TaskCompletionSource<bool>();

            ChooseColorView contentView = new ChooseColorView();
            contentView.FadeTo(0, 0);
            contentView.CloseChooseColorView += (bool generatePdf) => {
                // The result is set first, then the view fades out over 200 ms and is removed on
                // the UI thread. A caller awaiting the task can therefore resume while the view is
                // still fading.
                tcsBool.TrySetResult(generatePdf);
                Task fadeQuick = new Task(() => {
                    MainThread.BeginInvokeOnMainThread(async () =>
                    {
                        await contentView.FadeTo(0, 200);
                        pageContent.Children.Remove(contentView);
                    });
                });
                fadeQuick.Start();
            };

            pageContent.Children.Add(contentView);

            Task fade = new Task(() => {
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    await contentView.FadeTo(1, 200);
                });
            });
            fade.Start();


            return tcsBool.Task;
        }
        /// <summary>
        /// Same as GeneralOkCancel, plus a "Remember my choice" checkbox. Once it has been ticked
        /// and a button pressed, later calls for the same popUpType skip the popup and return the
        /// stored choice.
        /// </summary>
        public static Task<bool> OkCancelRemember(AbsoluteLayout pageContent, PopUpTypeEnum popUpType, string headerText, string message, string okButtonText, string cancelButtonText, StackOrientation btnStackOrientation = StackOrientation.Horizontal)
        {
            tcsBool = new TaskCompletionSource<bool>();

            // The stored answer is used only when the DontShowAgain flag is set. For example, if
            // the user ticked the box and pressed cancel earlier, RememberValue is false, so this
            // call returns a completed false without showing anything.
            if (GetDontShowAgain(popUpType))
            {
                tcsBool.TrySetResult(GetRememberValue(popUpType));
                return tcsBool.Task;
            }

            ContentView contentView = NewContentView();

            Frame frame = NewFrame();
            frame.FadeTo(0, 0);

            StackLayout stackLayout0 = new StackLayout();
            StackLayout stackLayout1 = new StackLayout();

            Label messageLabel = new Label { HorizontalTextAlignment = TextAlignment.Center };
            FormattedString formattedString = new FormattedString();
            formattedString.Spans.Add(NewSpan(message));
            Button okButton = NewButton(okButtonText);
            okButton.Clicked += (s, e) => {
                // The checkbox writes the DontShowAgain flag the moment it is toggled, so this
                // check reflects its current state. The choice is stored only when the box is
                // ticked at the time of the click.
                if (GetDontShowAgain(popUpType))
                {
                    SetRememberValue(true, popUpType);
                }
                tcsBool.TrySetResult(true);
                pageContent.Children.Remove(contentView);
            };
            Button cancelButton = NewButton(cancelButtonText);
            cancelButton.Clicked += (s, e) => {
                if (GetDontShowAgain(popUpType))
                {
                    SetRememberValue(false, popUpType);
                }
                tcsBool.TrySetResult(false);
                pageContent.Children.Remove(contentView);
            };

            messageLabel.FormattedText = formattedString;

            if (!string.IsNullOrWhiteSpace(headerText))
            {
                Label headerLabel = NewHeaderLabel(headerText);
                stackLayout1.Children.Add(headerLabel);
            }

            stackLayout1.Children.Add(messageLabel);
            stackLayout1.Children.Add(NewButtonStackLayout(okButton, cancelButton, null, btnStackOrientation));
            stackLayout1.Children.Add(NewDontShowAgainRememberStackLayout(popUpType));

            stackLayout0.Children.Add(stackLayout1);

            frame.Content = stackLayout0;
            contentView.Content = frame;

            pageContent.Children.Add(contentView);

            Task fade = new Task(() => {
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    await frame.FadeTo(1, 200);
                });
            });
            fade.Start();


            return tcsBool.Task;
        }
        /// <summary>
        /// Confirmation popup for deleting a photo, with fixed English texts. Delete resolves true
        /// and Cancel resolves false.
        /// </summary>
        public static Task<bool> ConfirmDeletePhoto(AbsoluteLayout pageContent, string photoThumbPath)
        {
            tcsBool = new TaskCompletionSource<bool>();

            ContentView contentView = NewContentView();

            Frame frame = NewFrame();
            frame.FadeTo(0, 0);

            StackLayout stackLayout0 = new StackLayout();
            StackLayout stackLayout1 = new StackLayout { Margin = 30 };

            Label messageLabel = new Label { HorizontalTextAlignment = TextAlignment.Center };
            FormattedString formattedString = new FormattedString();
            formattedString.Spans.Add(NewSpan("Are you sure you want to delete the following photo?"));
            // The thumbnail is loaded from a file path and scaled to fit a 200 by 200 box, keeping
            // its proportions.
            Image image = new Image
            {
                WidthRequest = 200,
                HeightRequest = 200,
                Aspect = Aspect.AspectFit,
                Source = ImageSource.FromFile(photoThumbPath)
            };

            Button okButton = NewButton("Delete");
            okButton.Clicked += (s, e) => {
                tcsBool.TrySetResult(true);
                pageContent.Children.Remove(contentView);
            };
            Button cancelButton = NewButton("Cancel");
            cancelButton.Clicked += (s, e) => {
                tcsBool.TrySetResult(false);
                pageContent.Children.Remove(contentView);
            };

            messageLabel.FormattedText = formattedString;

            stackLayout1.Children.Add(messageLabel);
            stackLayout1.Children.Add(image);
            stackLayout1.Children.Add(NewButtonStackLayout(okButton, cancelButton, null, StackOrientation.Horizontal));

            stackLayout0.Children.Add(stackLayout1);

            frame.Content = stackLayout0;
            contentView.Content = frame;

            pageContent.Children.Add(contentView);

            Task fade = new Task(() => {
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    await frame.FadeTo(1, 200);
                });
            });
            fade.Start();

            return tcsBool.Task;
        }
        /// <summary>
        /// Shows the photos named in newPhotos with a count in the message. When lastOne is true it
        /// offers only Close (false); otherwise "Unlock More!" resolves true and Close resolves
        /// false.
        /// </summary>
        public static Task<bool> CongratulationsTwoNewPhotos(AbsoluteLayout pageContent, List<string> newPhotos, bool lastOne)
        {
            tcsBool = new TaskCompletionSource<bool>();

            ContentView contentView = NewContentView();

            Frame frame = NewFrame();
            frame.FadeTo(0, 0);

            StackLayout stackLayout0 = new StackLayout();
            StackLayout stackLayout1 = new StackLayout { Margin = 30 };

            Label messageLabel = new Label { HorizontalTextAlignment = TextAlignment.Center };
            FormattedString formattedString = new FormattedString();
            // The count comes from newPhotos.Count; the "2 additional photos" offer further down
            // is fixed text.
            if (lastOne)
            {
                formattedString.Spans.Add(NewSpan($"Congratulations...\nYou Unlocked All Of The Locked Photos!"));
            }
            else
            {
                formattedString.Spans.Add(NewSpan($"Congratulations...\nYou Unlocked {newPhotos.Count} Photos!"));
            }

            StackLayout horizontalStackLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
            foreach (string p in newPhotos)
            {
                // Each name is turned into an embedded resource id, so "X" loads
                // AlraFen.Images.X.jpg. The images are 125 units square.
                Image image = new Image
                {
                    WidthRequest = 125,
                    HeightRequest = 125,
                    Aspect = Aspect.AspectFit,
                    Source = ImageSource.FromResource($"AlraFen.Images.{p}.jpg"),
                    HorizontalOptions = LayoutOptions.CenterAndExpand
                };
                horizontalStackLayout.Children.Add(image);
            }
            // The images sit in a horizontal ScrollView, so more photos than fit across the screen
            // can be scrolled instead of being squeezed.
            ScrollView scrollView = new ScrollView { Orientation = ScrollOrientation.Horizontal };
            scrollView.Content = horizontalStackLayout;

            messageLabel.FormattedText = formattedString;

            stackLayout1.Children.Add(messageLabel);

            Button anotherOkButton = NewButton("Unlock More!");
            anotherOkButton.Clicked += (s, e) => {
                tcsBool.TrySetResult(true);
                pageContent.Children.Remove(contentView);
            };
            Button cancelButton = NewButton("Close");
            cancelButton.Clicked += (s, e) => {
                tcsBool.TrySetResult(false);
                pageContent.Children.Remove(contentView);
            };
            stackLayout0.Children.Add(stackLayout1);
            stackLayout0.Children.Add(scrollView);
            // The last batch gets only a Close button; earlier batches also get the offer text and
            // a second button.
            if (lastOne)
            {
                stackLayout0.Children.Add(cancelButton);
            }
            else
            {
                stackLayout0.Children.Add(NewMessageLabel("Would you like to watch another short video to unlock 2 additional photos?"));
                stackLayout0.Children.Add(NewButtonStackLayout(anotherOkButton, cancelButton, null, StackOrientation.Horizontal));
            }


            frame.Content = stackLayout0;
            contentView.Content = frame;

            pageContent.Children.Add(contentView);

            Task fade = new Task(() => {
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    await frame.FadeTo(1, 200);
                });
            });
            fade.Start();

            return tcsBool.Task;
        }
        /// <summary>
        /// Shows progress towards unlocking the slideshow from
        /// AppSettings.RewardedAdSlideshowCredits. Below 5 credits, "Watch Another Video" resolves
        /// true and "Come back later" resolves false; at 5 or more, only Close is shown, and it
        /// resolves false.
        /// </summary>
        public static Task<bool> CongratulationsSlideshow(AbsoluteLayout pageContent)
        {
            tcsBool = new TaskCompletionSource<bool>();

            ContentView contentView = NewContentView();

            Frame frame = NewFrame();
            frame.FadeTo(0, 0);

            StackLayout stackLayout0 = new StackLayout();
            StackLayout stackLayout1 = new StackLayout { Margin = new Thickness(30, 10, 30, 30) };

            Label messageLabel = new Label { HorizontalTextAlignment = TextAlignment.Center };
            FormattedString formattedString = new FormattedString();
            string congratsText = "";

            // Credits 1 to 5 each add "You Watched (n out of 5) Videos!", and 2 to 5 also set a
            // header. For example, 3 gives the header "Just A Few More!". Any other value, such as
            // 0, leaves both the message and the header empty.
            switch (AppSettings.RewardedAdSlideshowCredits)
            {
                case 1:
                    formattedString.Spans.Add(NewSpan($"You Watched ({AppSettings.RewardedAdSlideshowCredits} out of 5) Videos!"));
                    break;
                case 2:
                    congratsText = $"2 down 3 to go!";
                    formattedString.Spans.Add(NewSpan($"You Watched ({AppSettings.RewardedAdSlideshowCredits} out of 5) Videos!"));
                    break;
                case 3:
                    congratsText = "Just A Few More!";
                    formattedString.Spans.Add(NewSpan($"You Watched ({AppSettings.RewardedAdSlideshowCredits} out of 5) Videos!"));
                    break;
                case 4:
                    congratsText = "Almost There!";
                    formattedString.Spans.Add(NewSpan($"You Watched ({AppSettings.RewardedAdSlideshowCredits} out of 5) Videos!"));
                    break;
                case 5:
                    congratsText = "Congratulations!!!";
                    formattedString.Spans.Add(NewSpan($"You Watched ({AppSettings.RewardedAdSlideshowCredits} out of 5) Videos!"));
                    formattedString.Spans.Add(NewSpan($"You Unlocked The Slideshow!"));
                    break;
                default:
                    break;
            }


            messageLabel.FormattedText = formattedString;

            // The header is added straight to the outer stack, above the padded inner stack, and
            // is skipped when no text was set, as for 1 credit.
            if (!string.IsNullOrWhiteSpace(congratsText))
            {
                Label headerLabel = NewHeaderLabel(congratsText, LayoutOptions.CenterAndExpand);
                stackLayout0.Children.Add(headerLabel);
            }
            stackLayout1.Children.Add(messageLabel);

            Button anotherOkButton = NewButton("Watch Another Video");
            anotherOkButton.Clicked += (s, e) => {
                tcsBool.TrySetResult(true);
                pageContent.Children.Remove(contentView);
            };
            Button cancelButton = NewButton("Come back later");
            cancelButton.Clicked += (s, e) => {
                tcsBool.TrySetResult(false);
                pageContent.Children.Remove(contentView);
            };
            stackLayout0.Children.Add(stackLayout1);
            // The check uses >= rather than the switch's exact cases, so 6 or more credits still
            // show only Close, but with an empty message.
            if (AppSettings.RewardedAdSlideshowCredits >= 5)
            {
                cancelButton.Text = "Close";
                stackLayout0.Children.Add(cancelButton);
            }
            else
            {
                stackLayout0.Children.Add(NewMessageLabel("Would you like to watch another short video right now or come back later to finish the rest?"));
                stackLayout0.Children.Add(NewButtonStackLayout(anotherOkButton, cancelButton, null, StackOrientation.Vertical));
            }

            frame.Content = stackLayout0;
            contentView.Content = frame;

            pageContent.Children.Add(contentView);

            Task fade = new Task(() => {
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    await frame.FadeTo(1, 200);
                });
            });
            fade.Start();

            return tcsBool.Task;
        }

        #endregion


        #region Show Popups

        /// <summary>
        /// if popUpType has been set not to show
        /// The method returns TRUE without displaying a popup
        /// </summary>
        public static Task<bool> GeneralDontShowAgain(AbsoluteLayout pageContent, PopUpTypeEnum popUpType, string headerText, string message)
        {
            // When the popup is shown, pressing OK also resolves true, so this task never resolves
            // false.
            tcsBool = new TaskCompletionSource<bool>();

            if (GetDontShowAgain(popUpType))
            {
                tcsBool.TrySetResult(true);
                return tcsBool.Task;
            }

            ContentView contentView = NewContentView();

            Frame frame = NewFrame();
            frame.FadeTo(0, 0);

            StackLayout stackLayout0 = new StackLayout();
            StackLayout stackLayout1 = new StackLayout();

            Label messageLabel = new Label { HorizontalTextAlignment = TextAlignment.Start };
            FormattedString formattedString = new FormattedString();
            formattedString.Spans.Add(NewSpan(message));
            Button okButton = NewButton("OK");
            okButton.Clicked += (s, e) => {
                tcsBool.TrySetResult(true);
                pageContent.Children.Remove(contentView);
            };

            messageLabel.FormattedText = formattedString;

            if (!string.IsNullOrWhiteSpace(headerText))
            {
                Label headerLabel = NewHeaderLabel(headerText);
                stackLayout1.Children.Add(headerLabel);
            }

            stackLayout1.Children.Add(messageLabel);
            // Ticking the box saves the flag at once, before OK is pressed, and unticking it
            // clears the flag again.
            stackLayout1.Children.Add(NewDontShowAgainStackLayout(popUpType));
            stackLayout1.Children.Add(okButton);

            stackLayout0.Children.Add(stackLayout1);

            frame.Content = stackLayout0;
            contentView.Content = frame;

            pageContent.Children.Add(contentView);

            Task fade = new Task(() => {
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    await frame.FadeTo(1, 200);
                });
            });
            fade.Start();


            return tcsBool.Task;
        }
        /// <summary>
        /// Shows a coloured notice that fades in for 100 ms, stays for 200 ms, fades out over 1000
        /// ms and then removes itself, about 1.3 seconds in all. Because it is async void, callers
        /// cannot await it or catch its exceptions.
        /// </summary>
        public static async void TimedMessage(AbsoluteLayout pageContent, string color, string message)
        {
            // Replacing tcsBool here makes PopUpIsOpen report true while the notice is on screen.
            // A bool popup that is still pending keeps its source in the field.
            TaskCompletionSource<bool> noticeTcs = new TaskCompletionSource<bool>();
            if (tcsBool == null || tcsBool.Task.IsCompleted)
            {
                tcsBool = noticeTcs;
            }

            ContentView contentView = NewContentView();
            contentView.BackgroundColor = Color.Transparent;

            Frame frame = NewFrame();
            frame.FadeTo(0, 0);
            // The color argument is parsed as a hex colour string, and it becomes the frame's
            // background behind white text and a white border.
            frame.BackgroundColor = Color.FromHex(color);
            frame.BorderColor = Color.White;

            StackLayout stackLayout0 = new StackLayout();
            StackLayout stackLayout1 = new StackLayout { Margin = 30 };

            Label messageLabel = NewMessageLabel(message);
            messageLabel.FontSize = 20;
            messageLabel.TextColor = Color.White;

            stackLayout1.Children.Add(messageLabel);

            stackLayout0.Children.Add(stackLayout1);

            frame.Content = stackLayout0;
            contentView.Content = frame;

            pageContent.Children.Add(contentView);

            // These awaits run in order on the calling context, so the removal happens only after
            // the fade-out has finished.
            await frame.FadeTo(1, 100);
            await Task.Delay(200);
            await frame.FadeTo(0, 1000);
            // noticeTcs is completed even when it was not stored in tcsBool. That keeps
            // PopUpIsOpen false again after the notice, when the notice had taken over the field.
            noticeTcs.TrySetResult(true);
            pageContent.Children.Remove(contentView);
        }

        #endregion

        #region DisplayPopup Utils

        /// <summary>
        /// Stores the flag under "DontShowAgain" followed by the enum member's name, so each popup
        /// type has its own key.
        /// </summary>
        public static void SetDontShowAgain(bool value, PopUpTypeEnum popUpType)
        {
            Preferences.Set("DontShowAgain" + popUpType.ToString(), value);
        }
        /// <summary>
        /// Returns false for a popup type that has never been stored, so popups show by default.
        /// </summary>
        public static bool GetDontShowAgain(PopUpTypeEnum popUpType)
        {
            return Preferences.Get("DontShowAgain" + popUpType.ToString(), false);
        }
        /// <summary>
        /// Stores the remembered OK or cancel choice under "RememberValue" plus the enum name.
        /// OkCancelRemember reads it only when the matching DontShowAgain flag is true.
        /// </summary>
        public static void SetRememberValue(bool value, PopUpTypeEnum popUpType)
        {
            Preferences.Set("RememberValue" + popUpType.ToString(), value);
        }
        /// <summary>
        /// Defaults to false, which equals a remembered cancel, when nothing has been stored yet.
        /// </summary>
        public static bool GetRememberValue(PopUpTypeEnum popUpType)
        {
            return Preferences.Get("RememberValue" + popUpType.ToString(), false);
        }

        /// <summary>
        /// Builds a full-page image from an embedded resource at the given opacity, stretched with
        /// Aspect.Fill to cover the layout regardless of its aspect ratio.
        /// </summary>
        private static Image NewBackgroundBlurImage(double opacityLevel)
        {
            Image backgroundBlurImage = new Image
            {
                Source = ImageSource.FromResource("AlraFen.Images.BlurOverlay.jpg"),
                Opacity = opacityLevel,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Aspect = Aspect.Fill
            };
            // With AbsoluteLayoutFlags.All, the rectangle (0, 0, 1, 1) is read as proportions, so
            // the image starts at the top-left corner and covers 100% of the width and height.
            AbsoluteLayout.SetLayoutBounds(backgroundBlurImage, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(backgroundBlurImage, AbsoluteLayoutFlags.All);

            return backgroundBlurImage;
        }
        /// <summary>
        /// Creates the full-page backdrop behind every built-in popup. The ClassId is set to the
        /// class name "DisplayPopUp", which lets these overlays be told apart from other children
        /// of the page's layout.
        /// </summary>
        private static ContentView NewContentView()
        {
            ContentView contentView = new ContentView
            {
                ClassId = typeof(DisplayPopUp).Name,
                IsVisible = true,
                Padding = new Thickness(20, 0),
                BackgroundColor = Color.FromHex("#99000000")
            };

            // Proportional bounds (0, 0, 1, 1) make the backdrop cover the whole AbsoluteLayout.
            // Its partly transparent black background (alpha 0x99 of 0xFF) dims the page and,
            // because it covers everything, keeps taps from reaching the controls behind it.
            AbsoluteLayout.SetLayoutBounds(contentView, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(contentView, AbsoluteLayoutFlags.All);

            return contentView;
        }

        /// <summary>
        /// Text is set only when non-blank. Callers that pass nothing fill the label through
        /// FormattedText instead, so the two are not both set.
        /// </summary>
        private static Label NewMessageLabel(string labelText = "")
        {
            Label messageLabel = new Label { HorizontalTextAlignment = TextAlignment.Center, HorizontalOptions = LayoutOptions.CenterAndExpand };
            if (!string.IsNullOrWhiteSpace(labelText))
            {
                messageLabel.Text = labelText;
            }
            return messageLabel;
        }
        /// <summary>
        /// The header defaults to StartAndExpand; OptionsCancel and CongratulationsSlideshow pass
        /// CenterAndExpand to centre it. The 10 unit bottom margin separates it from the message.
        /// </summary>
        private static Label NewHeaderLabel(string headerText, LayoutOptions? passedInLayoutOptions = null)
        {
            LayoutOptions layoutOptions = LayoutOptions.StartAndExpand;
            if (passedInLayoutOptions != null)
            {
                layoutOptions = (LayoutOptions)passedInLayoutOptions;
            }
            return new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = layoutOptions,
                Text = headerText,
                FontAttributes = FontAttributes.Bold,
                Margin = new Thickness(0, 0, 0, 10),
                TextColor = Color.Black,
                TextDecorations = TextDecorations.Underline
            };
        }

        /// <summary>
        /// The clear button appears only while the field is being edited.
        /// </summary>
        private static Entry NewEntry(string placeHolderText = "", string textValue = "")
        {
            Entry entry = new Entry()
            {
                Placeholder = placeHolderText,
                Text = textValue,
                Keyboard = Keyboard.Text,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                ClearButtonVisibility = ClearButtonVisibility.WhileEditing
            };
            return entry;
        }
        /// <summary>
        /// The title serves as the placeholder until an item is selected. The add and edit popups
        /// recolour it red when a group is required but missing.
        /// </summary>
        private static Picker NewPicker(string pickerPlaceHolderText)
        {
            return new Picker
            {
                Title = pickerPlaceHolderText,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
        }
        /// <summary>
        /// Shared rounded card with 20 units of padding, centred vertically by default. Several
        /// popups override VerticalOptions and Margin afterwards to move it towards the top.
        /// </summary>
        private static Frame NewFrame()
        {
            return new Frame
            {
                Padding = new Thickness(20, 20),
                CornerRadius = 25,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center
            };
        }
        /// <summary>
        /// Uses the platform's Small named size for Label, so message text scales with the device's
        /// font settings.
        /// </summary>
        private static Span NewSpan(string text, FontAttributes fontAttribute = FontAttributes.None)
        {
            return new Span
            {
                Text = text,
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                TextColor = Color.Black,
                FontAttributes = fontAttribute
            };
        }
        /// <summary>
        /// Builds a blue, underlined text span that opens the URL through Launcher when tapped. The
        /// System.Uri is created only at tap time, so a malformed URL throws then rather than when
        /// the span is built.
        /// </summary>
        private static Span NewHyperLinkSpan(string url, string linkText)
        {
            Span span = new Span
            {
                Text = linkText,
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                TextColor = Color.Blue,
                TextDecorations = TextDecorations.Underline
            };

            span.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() => Launcher.OpenAsync(new System.Uri(url)))
            });

            return span;

        }

        /// <summary>
        /// Used by OkCancelRemember. Despite the "Remember my choice." label, the checkbox writes
        /// the same DontShowAgain key, and it does so on every toggle.
        /// </summary>
        private static StackLayout NewDontShowAgainRememberStackLayout(PopUpTypeEnum popUpType)
        {
            StackLayout stackLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
            stackLayout.Margin = new Thickness(0, 30, 0, 5);

            Label label = new Label
            {
                Text = "Remember my choice.",
                VerticalTextAlignment = TextAlignment.Center,
                TextColor = Color.Black
            };
            CheckBox checkBox = new CheckBox();
            // e.Value is the new checked state, so unticking stores false and restores the popup
            // for later calls.
            checkBox.CheckedChanged += (s, e) => {
                SetDontShowAgain(e.Value, popUpType);
            };

            stackLayout.Children.Add(checkBox);
            stackLayout.Children.Add(label);

            return stackLayout;
        }
        /// <summary>
        /// Same row as the remember variant, with different wording. Used by GeneralDontShowAgain,
        /// where a true flag means the popup is skipped and true is returned.
        /// </summary>
        private static StackLayout NewDontShowAgainStackLayout(PopUpTypeEnum popUpType)
        {
            StackLayout stackLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
            stackLayout.Margin = new Thickness(0, 30, 0, 5);

            Label label = new Label
            {
                Text = "Don't show this message again.",
                VerticalTextAlignment = TextAlignment.Center,
                TextColor = Color.Black
            };
            CheckBox checkBox = new CheckBox();
            checkBox.CheckedChanged += (s, e) => {
                SetDontShowAgain(e.Value, popUpType);
            };

            stackLayout.Children.Add(checkBox);
            stackLayout.Children.Add(label);

            return stackLayout;
        }
        /// <summary>
        /// Creates the standard rounded button. The corner radius is half the height, which gives
        /// pill-shaped ends.
        /// </summary>
        private static Button NewButton(string buttonText)
        {
            int buttonHeight = 30;
            // A line break in the text raises the height from 30 to 50 units so both lines fit.
            // The radius follows: 30 gives 15, and 50 gives 25.
            if (buttonText.Contains("\n"))
            {
                buttonHeight = 50;
            }
            Button button = new Button
            {
                HeightRequest = buttonHeight,
                Text = buttonText,
                CornerRadius = buttonHeight / 2,
                Margin = new Thickness(0, 10, 0, 0),
                BorderColor = Color.DarkGray,
                BorderWidth = 1,
                BackgroundColor = Color.FromHex("#e8e8e8"),
                Padding = new Thickness(10, 0, 10, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            // An "OK" button gets a fixed 60 unit width request instead of the width it would
            // otherwise take.
            if (new List<string> { "OK", "OK" }.Contains(buttonText))
            {
                button.WidthRequest = 60;
            }

            return button;
        }
        /// <summary>
        /// Lays out two or three buttons in a row or column with a 20 unit gap above. Every caller
        /// in this class passes null for button3.
        /// </summary>
        private static StackLayout NewButtonStackLayout(Button button1, Button button2, Button button3, StackOrientation stackOrientation = StackOrientation.Horizontal)
        {
            StackLayout stackLayout = new StackLayout
            {
                Orientation = stackOrientation,
                Margin = new Thickness(0, 20, 0, 5)
            };

            // This replaces the FillAndExpand set by NewButton, so the buttons centre in equal
            // shares of the row instead of stretching.
            button1.HorizontalOptions = LayoutOptions.CenterAndExpand;
            button2.HorizontalOptions = LayoutOptions.CenterAndExpand;
            stackLayout.Children.Add(button1);
            stackLayout.Children.Add(button2);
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
