/*
 * Stacks a link label over an optional one-unit-high blue line that serves as its underline, and
 * passes text alignment through to the inner label.
 */
using AlraFen.Services;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace AlraFen.Layout
{
    public class LinkLabel : StackLayout
    {

        SimpleLinkLabel label;
        public TextAlignment HorizontalTextAlignment { get => label.HorizontalTextAlignment; set => label.HorizontalTextAlignment = value; }

        public LinkLabel(Uri uri, string labelText = null, bool underlined = true)
        {
            Padding = new Thickness(Padding.Left, Padding.Top, Padding.Right, 0);
            VerticalOptions = LayoutOptions.Center;
            Children.Add(label = new SimpleLinkLabel(uri, labelText));
            if (underlined)
            {
                // The negative top margin pulls the line up eight units toward the label text
                // above it.
                Children.Add(new BoxView() { BackgroundColor = Color.Blue, HeightRequest = 1, Margin = new Thickness(0, -8, 0, 0) });
            }
        }
    }
}
