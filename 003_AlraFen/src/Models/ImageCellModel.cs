/*
 * Holds the bindable state of one image tile: its source, checkbox icons, border, opacity and
 * selection. Every property except ImageName, ImageSource and _borderColor raises PropertyChanged
 * when set, and setting IsSelected also recomputes the two checkbox visibility flags.
 */
namespace AlraFen.Models
{
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using Xamarin.Forms;

    public class ImageCellModel : INotifyPropertyChanged
    {
        private ImageSource _checkMarkSource;
        private ImageSource _emtyCheckBoxSource;
        private bool _slideShowEnabled;
        private bool _showChecked;
        private bool _showUnchecked;
        private bool _isSelected;
        private bool _isUserDevicePhoto;
        private double _opacity;

        public string ImageName { get; set; }
        public ImageSource ImageSource { get; set; }
        public ImageSource CheckMarkSource { get => _checkMarkSource; set { _checkMarkSource = value; OnPropertyChanged(); } }
        public ImageSource EmptyCheckboxSource { get => _emtyCheckBoxSource; set { _emtyCheckBoxSource = value; OnPropertyChanged(); } }
        public bool SlideshowEnabled { get => _slideShowEnabled; set { _slideShowEnabled = value; OnPropertyChanged(); } }
        /// <summary>
        /// Setting this directly skips the change notification that BorderColor raises.
        /// </summary>
        public Color _borderColor { get; set; }
        public Color BorderColor { get => _borderColor; set { _borderColor = value; OnPropertyChanged(); } }
        public bool ShowChecked { get => _showChecked; set { _showChecked = value; OnPropertyChanged(); } }
        public bool ShowUnchecked { get => _showUnchecked; set { _showUnchecked = value; OnPropertyChanged(); } }
        /// <summary>
        /// The icon flags are recomputed only here, so set SlideshowEnabled before IsSelected; a
        /// later change to SlideshowEnabled leaves the flags as they were until IsSelected is set
        /// again.
        /// </summary>
        public bool IsSelected { get => _isSelected; set { _isSelected = value; SetCheckedIcons(); OnPropertyChanged(); } }

        /// <summary>
        /// With slideshow on and the tile unselected, ShowChecked is false and ShowUnchecked is
        /// true; a selected tile gives both true; slideshow off gives both false.
        /// </summary>
        protected void SetCheckedIcons()
        {
            ShowChecked = IsSelected && SlideshowEnabled;
            ShowUnchecked = SlideshowEnabled;
        }

        public bool IsUserDevicePhoto { get => _isUserDevicePhoto; set { _isUserDevicePhoto = value; OnPropertyChanged(); } }
        public double Opacity { get => _opacity; set { _opacity = value; OnPropertyChanged(); } }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            var changed = PropertyChanged;
            if (changed == null)
                return;

            changed.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
