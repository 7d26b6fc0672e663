/*
 * Xamarin.Forms WebView that carries an integer zoom-in level as a bindable property, so the level
 * can be set by binding or code.
 */
using Xamarin.Forms;

namespace AlraFen
{
    public class ZoomableWebView : WebView
    {
        /// <summary>
        /// Defaults to 3; one-way binding pushes source values into the view, not back.
        /// </summary>
        public static readonly BindableProperty ZoomInLevelProperty =
            BindableProperty.Create(nameof(ZoomInLevel), typeof(int), typeof(ZoomableWebView), 3, BindingMode.OneWay, null, OnZoomInLevelPeopertyChanged);

        public int ZoomInLevel
        {
            get => (int)GetValue(ZoomInLevelProperty);
            set => SetValue(ZoomInLevelProperty, value);
        }

        private static void OnZoomInLevelPeopertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
        }
    }
}
