/*
 * A content page carrying a bindable on/off flag, false by default, and a settable action; nothing
 * in the page itself reads the flag or calls the action.
 */
using System;
using Xamarin.Forms;

namespace AlraFen.CustomControls
{
    public class BackOverrideContentPage : ContentPage
    {
        public Action CustomBackButtonAction { get; set; }

        /// <summary>
        /// Registered under the same name as the wrapper property below, so XAML bindings and
        /// styles resolve to it.
        /// </summary>
        public static readonly BindableProperty EnableBackButtonOverrideProperty =
            BindableProperty.Create(
                propertyName: "EnableBackButtonOverride",
                returnType: typeof(bool),
                declaringType: typeof(BackOverrideContentPage),
                defaultValue: false);

        public bool EnableBackButtonOverride
        {
            get => (bool)GetValue(EnableBackButtonOverrideProperty);
            set => SetValue(EnableBackButtonOverrideProperty, value);
        }
    }
}
