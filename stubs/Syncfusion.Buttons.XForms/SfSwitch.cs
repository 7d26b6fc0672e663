// Stand-in for Syncfusion's SfSwitch (Syncfusion.Buttons.XForms): a plain Forms Switch; IsOn follows it
// and each change raises StateChanged. Not the real library.
using System;
using Xamarin.Forms;

namespace Syncfusion.XForms.Buttons
{
    public class SfSwitch : ContentView
    {
        public static readonly BindableProperty IsOnProperty = BindableProperty.Create("IsOn", typeof(bool?), typeof(SfSwitch), false, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((SfSwitch)b).Changed());

        public bool? IsOn { get => (bool?)GetValue(IsOnProperty); set => SetValue(IsOnProperty, value); }

        public event EventHandler<SwitchStateChangedEventArgs> StateChanged;

        readonly Switch toggle = new Switch();

        public SfSwitch()
        {
            toggle.Toggled += (s, e) => IsOn = e.Value;
            Content = toggle;
        }

        void Changed()
        {
            toggle.IsToggled = IsOn == true;
            StateChanged?.Invoke(this, new SwitchStateChangedEventArgs());
        }
    }

    public class SwitchStateChangedEventArgs : EventArgs { }
}
