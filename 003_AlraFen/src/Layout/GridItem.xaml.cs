/*
 * Code-behind for a compiled XAML ContentView that only loads its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlraFen.Layout
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GridItem : ContentView
    {
        public GridItem()
        {
            InitializeComponent();
        }
    }
}
