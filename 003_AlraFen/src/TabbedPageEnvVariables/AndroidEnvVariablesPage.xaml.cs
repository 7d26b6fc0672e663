/*
 * Builds the page's content in code after loading its XAML: one horizontal row of two fixed-text
 * labels inside a vertical stack, which becomes the page content. A Settings instance is created
 * lazily on first access.
 */
using AlraFen.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlraFen.TabbedPageEnvVariables
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AndroidEnvVariablesPage : ContentPage
    {
        private Settings _settings = null;
        /// <summary>
        /// Creates Settings on first read, then returns that same instance on every later read.
        /// </summary>
        private Settings Settings
        {
            get
            {
                if (_settings == null)
                {
                    _settings = new Settings();
                }

                return _settings;
            }
        }

        public AndroidEnvVariablesPage()
        {
            InitializeComponent();

            var stackLayout = new StackLayout() { Orientation = StackOrientation.Horizontal };

            var labelText = new Label() { Text = "Testing!!! : " };
            var labelValue = new Label() { Text = "Value!!!" };

            stackLayout.Children.Add(labelText);
            stackLayout.Children.Add(labelValue);

            var outerStackLayout = new StackLayout();
            outerStackLayout.Children.Add(stackLayout);

            // Assigning Content replaces any content InitializeComponent set from XAML, so it must
            // come after that call.
            Content = outerStackLayout;
        }
    }
}
