// Stand-in for Syncfusion's SfSegmentedControl (Syncfusion.Buttons.XForms): a plain Forms row of Buttons,
// one per item, the selected one marked *ITEM*; a tap selects it (SelectedIndex) and raises SelectionChanged. Not the real library.
using System;
using System.Collections;
using Xamarin.Forms;

namespace Syncfusion.XForms.Buttons
{
    public class SfSegmentedControl : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty = Prop("ItemsSource", typeof(IEnumerable), null);
        public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create("SelectedIndex", typeof(int), typeof(SfSegmentedControl), -1,
            BindingMode.TwoWay, propertyChanged: (b, o, n) => ((SfSegmentedControl)b).Selected());
        /// <summary>
        /// The rows this stub builds ignore VisibleSegmentsCount, so every item gets a button; the
        /// real control shows only that many segments at a time.
        /// </summary>
        public static readonly BindableProperty VisibleSegmentsCountProperty = Prop("VisibleSegmentsCount", typeof(int), 0);
        public static readonly BindableProperty SelectionIndicatorSettingsProperty = Prop("SelectionIndicatorSettings", typeof(SelectionIndicatorSettings), null);
        public static readonly BindableProperty FontSizeProperty = Prop("FontSize", typeof(double), 14d);
        public static readonly BindableProperty FontAttributesProperty = Prop("FontAttributes", typeof(FontAttributes), FontAttributes.None);
        public static readonly BindableProperty FontColorProperty = Prop("FontColor", typeof(Color), Color.Default);
        public static readonly BindableProperty SelectionTextColorProperty = Prop("SelectionTextColor", typeof(Color), Color.Default);
        public static readonly BindableProperty BorderColorProperty = Prop("BorderColor", typeof(Color), Color.Default);
        public static readonly BindableProperty BorderThicknessProperty = Prop("BorderThickness", typeof(double), 0d);
        public static readonly BindableProperty CornerRadiusProperty = Prop("CornerRadius", typeof(double), 0d);

        static BindableProperty Prop(string name, Type type, object def) =>
            BindableProperty.Create(name, type, typeof(SfSegmentedControl), def, propertyChanged: (b, o, n) => ((SfSegmentedControl)b).Build());

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public int SelectedIndex { get => (int)GetValue(SelectedIndexProperty); set => SetValue(SelectedIndexProperty, value); }
        public int VisibleSegmentsCount { get => (int)GetValue(VisibleSegmentsCountProperty); set => SetValue(VisibleSegmentsCountProperty, value); }
        public SelectionIndicatorSettings SelectionIndicatorSettings { get => (SelectionIndicatorSettings)GetValue(SelectionIndicatorSettingsProperty); set => SetValue(SelectionIndicatorSettingsProperty, value); }
        public double FontSize { get => (double)GetValue(FontSizeProperty); set => SetValue(FontSizeProperty, value); }
        public FontAttributes FontAttributes { get => (FontAttributes)GetValue(FontAttributesProperty); set => SetValue(FontAttributesProperty, value); }
        public Color FontColor { get => (Color)GetValue(FontColorProperty); set => SetValue(FontColorProperty, value); }
        public Color SelectionTextColor { get => (Color)GetValue(SelectionTextColorProperty); set => SetValue(SelectionTextColorProperty, value); }
        public Color BorderColor { get => (Color)GetValue(BorderColorProperty); set => SetValue(BorderColorProperty, value); }
        public double BorderThickness { get => (double)GetValue(BorderThicknessProperty); set => SetValue(BorderThicknessProperty, value); }
        public double CornerRadius { get => (double)GetValue(CornerRadiusProperty); set => SetValue(CornerRadiusProperty, value); }

        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

        void Selected()
        {
            Build();
            SelectionChanged?.Invoke(this, new SelectionChangedEventArgs());
        }

        void Build()
        {
            var row = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 0 };
            int i = 0;
            foreach (var item in ItemsSource ?? new object[0])
            {
                int index = i++;
                bool selected = index == SelectedIndex;
                var button = new Button
                {
                    Text = selected ? "*" + item + "*" : item?.ToString(), // the screen shows the selected segment as [*ITEM*]
                    FontSize = FontSize,
                    FontAttributes = FontAttributes,
                    TextColor = selected ? SelectionTextColor : FontColor,
                    BackgroundColor = selected && SelectionIndicatorSettings != null ? SelectionIndicatorSettings.Color : Color.Transparent,
                    BorderColor = BorderColor,
                    BorderWidth = BorderThickness,
                    CornerRadius = (int)CornerRadius,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                button.Clicked += (s, e) => SelectedIndex = index;
                row.Children.Add(button);
            }
            Content = row;
        }
    }

    public class SelectionIndicatorSettings : BindableObject
    {
        public static readonly BindableProperty ColorProperty = BindableProperty.Create("Color", typeof(Color), typeof(SelectionIndicatorSettings), Color.Default);
        public Color Color { get => (Color)GetValue(ColorProperty); set => SetValue(ColorProperty, value); }
    }

    /// <summary>
    /// Empty in this stub; the real SelectionChanged arguments carry the selected Index and Value.
    /// </summary>
    public class SelectionChangedEventArgs : EventArgs { }
}
