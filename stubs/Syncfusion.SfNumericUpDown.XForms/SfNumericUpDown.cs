// Stand-in for Syncfusion's SfNumericUpDown (Syncfusion.SfNumericUpDown.XForms): a plain Forms Entry with
// "-" and "+" Buttons; Value (two-way) never goes below Minimum and shows MaximumDecimalDigits. Not the real library.
using System.Globalization;
using Xamarin.Forms;

namespace Syncfusion.SfNumericUpDown.XForms
{
    public class SfNumericUpDown : ContentView
    {
        /// <summary>
        /// Value is only raised to Minimum here, and the buttons below step by 1; the library also
        /// caps Value at a Maximum and steps by its StepValue.
        /// </summary>
        public static readonly BindableProperty ValueProperty = BindableProperty.Create("Value", typeof(double), typeof(SfNumericUpDown), 0d, BindingMode.TwoWay,
            coerceValue: (b, v) => System.Math.Max((double)v, ((SfNumericUpDown)b).Minimum), propertyChanged: (b, o, n) => ((SfNumericUpDown)b).Show());
        public static readonly BindableProperty MinimumProperty = BindableProperty.Create("Minimum", typeof(double), typeof(SfNumericUpDown), double.MinValue,
            propertyChanged: (b, o, n) => b.CoerceValue(ValueProperty));
        public static readonly BindableProperty MaximumDecimalDigitsProperty = BindableProperty.Create("MaximumDecimalDigits", typeof(int), typeof(SfNumericUpDown), 2,
            propertyChanged: (b, o, n) => ((SfNumericUpDown)b).Show());
        /// <summary>
        /// Stored but never read: the buttons are always laid out as minus, entry, plus, whereas
        /// the library places them by this setting.
        /// </summary>
        public static readonly BindableProperty SpinButtonAlignmentProperty = BindableProperty.Create("SpinButtonAlignment", typeof(SpinButtonAlignment), typeof(SfNumericUpDown), SpinButtonAlignment.Both);

        public double Value { get => (double)GetValue(ValueProperty); set => SetValue(ValueProperty, value); }
        public double Minimum { get => (double)GetValue(MinimumProperty); set => SetValue(MinimumProperty, value); }
        public int MaximumDecimalDigits { get => (int)GetValue(MaximumDecimalDigitsProperty); set => SetValue(MaximumDecimalDigitsProperty, value); }
        public SpinButtonAlignment SpinButtonAlignment { get => (SpinButtonAlignment)GetValue(SpinButtonAlignmentProperty); set => SetValue(SpinButtonAlignmentProperty, value); }

        readonly Entry entry = new Entry { Keyboard = Keyboard.Numeric, HorizontalOptions = LayoutOptions.FillAndExpand };

        public SfNumericUpDown()
        {
            var down = new Button { Text = "-" };
            var up = new Button { Text = "+" };
            down.Clicked += (s, e) => Value--;
            up.Clicked += (s, e) => Value++;
            entry.TextChanged += (s, e) =>
            {
                if (double.TryParse(e.NewTextValue, NumberStyles.Float, CultureInfo.CurrentCulture, out var typed))
                    Value = System.Math.Round(typed, MaximumDecimalDigits);
            };
            Content = new StackLayout { Orientation = StackOrientation.Horizontal, Children = { down, entry, up } };
            Show();
        }

        void Show()
        {
            var text = Value.ToString("F" + MaximumDecimalDigits, CultureInfo.CurrentCulture);
            if (!double.TryParse(entry.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out var shown) || shown != Value)
                entry.Text = text;
        }
    }

    public enum SpinButtonAlignment { Both }
}
