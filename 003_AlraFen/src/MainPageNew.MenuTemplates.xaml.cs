/*
 * Builds the two row templates for the side menu list: one for section headings and one for
 * entries made of an icon with a badge and a text. Each template is a factory delegate, so every
 * row gets its own new views. All values come from string-path bindings against the row's item, so
 * those property names must match the item type exactly or the view silently stays empty.
 */
namespace AlraFen
{
    using Plugin.InAppBilling;
    using Syncfusion.SfNavigationDrawer.XForms;
    using Syncfusion.XForms.BadgeView;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    public partial class MainPageNew : ContentPage
    {
        #region Methods

        /// <summary>
        /// Heading row: large, centered, underlined black text with 15 units of space above it to
        /// set sections apart.
        /// </summary>
        private static DataTemplate CreateMenuHeadingTemplate()
        {
            return new DataTemplate(() =>
            {
                var headingLabel = new Label
                {
                    FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),
                    HorizontalOptions = LayoutOptions.Center,
                    TextDecorations = TextDecorations.Underline,
                    TextColor = Color.Black,
                    Margin = new Thickness(0, 15, 0, 0)
                };
                headingLabel.SetBinding(Label.TextProperty, "Heading");

                return new ViewCell { View = headingLabel };
            });
        }

        private static DataTemplate CreateMenuItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var menuItemIcon = new Image
                {
                    Margin = new Thickness(10, 0, 0, 0)
                };
                menuItemIcon.SetBinding(Image.SourceProperty, "MenuItemIcon");

                // The icon is the badge view's content, so the warning badge is drawn at the
                // icon's bottom-left corner, shifted 5 units vertically by Offset.
                var menuItemBadge = new SfBadgeView
                {
                    StyleId = "HamburgerButtonBadge",
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    Content = menuItemIcon,
                    BadgeSettings = new BadgeSetting
                    {
                        BadgeType = BadgeType.Warning,
                        Offset = new Point(0, 5),
                        BadgePosition = BadgePosition.BottomLeft
                    }
                };
                menuItemBadge.SetBinding(SfBadgeView.BadgeTextProperty, "MenuItemBadgeText");

                var menuItemLabel = new Label
                {
                    FontSize = 20,
                    TextColor = Color.Black
                };
                menuItemLabel.SetBinding(Label.TextProperty, "MenuItemText");

                var menuItemLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 15,
                    Padding = new Thickness(0, 5, 0, 0)
                };
                // The add order sets the left-to-right order: the badged icon comes first, then
                // the label 15 units to its right.
                menuItemLayout.Children.Add(menuItemBadge);
                menuItemLayout.Children.Add(menuItemLabel);

                return new ViewCell { View = menuItemLayout };
            });
        }

        #endregion Methods
    }
}
