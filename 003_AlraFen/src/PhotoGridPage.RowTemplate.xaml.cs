/*
 * Builds the row template for the photo list, where each row is a two-column grid holding two
 * photo tiles made by CreateImageCellFrame. Both tiles are built the same way and differ only in
 * their binding path prefix and grid column, so each of the row item's two cell objects drives its
 * own tile's image, opacity, markers, delete button and border colour. Taps and delete clicks go
 * to the page's Photo_Tapped and DeleteUserPhotoButton_Clicked handlers, with the cell's ImageName
 * bound as the parameter.
 */
using AlraFen.CustomControls;
using Xamarin.Forms;

namespace AlraFen
{
    public partial class PhotoGridPage : BackOverrideContentPage
    {
        /// <summary>
        /// Each row of the list shows two photos, so the bound row item must expose
        /// ColumnOneImageCell and ColumnTwoImageCell, and also ColumWidth for the photo height.
        /// </summary>
        public DataTemplate LoadDataTemplate()
        {
            // The factory lambda runs once for each cell the list creates, so every ViewCell gets
            // its own grid and controls instead of sharing one instance.
            return new DataTemplate(() =>
            {
                // Two 0.5-star columns split the width into equal halves, and the single auto row
                // takes the height of the taller tile.
                var grid = new Grid
                {
                    ColumnSpacing = 1,
                    RowSpacing = 2,
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) }
                    },
                    RowDefinitions =
                    {
                        new RowDefinition { Height = GridLength.Auto }
                    }
                };

                // The string is a binding path prefix, so this tile reads properties such as
                // "ColumnOneImageCell.ImageSource" from the row item.
                grid.Children.Add(CreateImageCellFrame("ColumnOneImageCell", 0));
                grid.Children.Add(CreateImageCellFrame("ColumnTwoImageCell", 1));

                return new ViewCell
                {
                    View = grid
                };
            });
        }

        private Frame CreateImageCellFrame(string cellPath, int column)
        {
            var photo = new Image
            {
                Aspect = Aspect.AspectFill
            };
            // Bounds of (0, 0, 1, 1) with all-proportional flags make the photo fill the whole
            // absolute layout.
            AbsoluteLayout.SetLayoutBounds(photo, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(photo, AbsoluteLayoutFlags.All);
            // Every binding here is resolved against the row's binding context. The height is
            // bound to the row-level ColumWidth rather than to a property of the cell.
            photo.SetBinding(VisualElement.OpacityProperty, cellPath + ".Opacity");
            photo.SetBinding(Image.SourceProperty, cellPath + ".ImageSource");
            photo.SetBinding(VisualElement.HeightRequestProperty, "ColumWidth");

            var tapGesture = new TapGestureRecognizer();
            tapGesture.Tapped += Photo_Tapped;
            // The image name becomes the tap's command parameter, so the shared Photo_Tapped
            // handler can tell which photo was tapped.
            tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, cellPath + ".ImageName");
            photo.GestureRecognizers.Add(tapGesture);

            var checkMark = new Image();
            AbsoluteLayout.SetLayoutBounds(checkMark, new Rectangle(0, 0, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            AbsoluteLayout.SetLayoutFlags(checkMark, AbsoluteLayoutFlags.PositionProportional);
            checkMark.SetBinding(Image.SourceProperty, cellPath + ".CheckMarkSource");
            checkMark.SetBinding(VisualElement.IsVisibleProperty, cellPath + ".ShowChecked");

            var checkMarkFrame = new Frame
            {
                BackgroundColor = Color.White,
                Padding = 0,
                CornerRadius = 0,
                Content = checkMark
            };
            // The white frame and the blue marker are both bound to SlideshowEnabled. The check
            // mark inside them also needs ShowChecked to be visible.
            checkMarkFrame.SetBinding(VisualElement.IsVisibleProperty, cellPath + ".SlideshowEnabled");

            var slideshowMarker = new Frame
            {
                WidthRequest = 16,
                HeightRequest = 16,
                BackgroundColor = Color.DodgerBlue,
                Padding = 3,
                Content = checkMarkFrame
            };
            AbsoluteLayout.SetLayoutBounds(slideshowMarker, new Rectangle(0, 0, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            AbsoluteLayout.SetLayoutFlags(slideshowMarker, AbsoluteLayoutFlags.PositionProportional);
            slideshowMarker.SetBinding(VisualElement.IsVisibleProperty, cellPath + ".SlideshowEnabled");

            var deleteButton = new ImageButton
            {
                Source = ImageSource.FromFile("delete"),
                WidthRequest = 25,
                HeightRequest = 25
            };
            // With proportional positioning, an x of 1 aligns the button's right edge with the
            // layout's right edge, so 1.01 pushes it slightly beyond that edge, at the top-right
            // corner.
            AbsoluteLayout.SetLayoutBounds(deleteButton, new Rectangle(1.01, 0, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            AbsoluteLayout.SetLayoutFlags(deleteButton, AbsoluteLayoutFlags.PositionProportional);
            deleteButton.Clicked += DeleteUserPhotoButton_Clicked;
            deleteButton.SetBinding(VisualElement.IsVisibleProperty, cellPath + ".IsUserDevicePhoto");
            deleteButton.SetBinding(ImageButton.CommandParameterProperty, cellPath + ".ImageName");

            // Later children draw on top, so the marker and the delete button sit over the photo.
            var layout = new AbsoluteLayout
            {
                Children =
                {
                    photo,
                    slideshowMarker,
                    deleteButton
                }
            };

            // The outer frame's 5-unit padding shows its bound BorderColor as a ring around the
            // inner white frame.
            var borderFrame = new Frame
            {
                Padding = 5,
                Margin = 2,
                Content = new Frame
                {
                    BackgroundColor = Color.White,
                    Padding = 4,
                    Content = layout
                }
            };
            Grid.SetColumn(borderFrame, column);
            borderFrame.SetBinding(VisualElement.BackgroundColorProperty, cellPath + ".BorderColor");

            return borderFrame;
        }
    }
}
