/*
 * Value converter that flips a bool both ways, so a bound view shows the opposite of its source
 * and writes the opposite back.
 */
using System;
using System.Globalization;

using Xamarin.Forms;

namespace AlraFen.CustomControls
{
    public class BooleanNegationConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Throws if the value is null or not a bool.
            return !(bool)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(bool)value;
        }
    }
}
