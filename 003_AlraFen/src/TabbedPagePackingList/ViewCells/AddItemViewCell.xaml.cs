/*
 * Defines a list cell whose button passes its click on to the PackingItem bound as the button's
 * CommandParameter.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlraFen.TabbedPagePackingList.ViewCells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddItemViewCell : ViewCell
    {
        public AddItemViewCell()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Passes on the button and event args it received, and does nothing when AddItem is null.
        /// </summary>
        private void AddItem_Clicked(object sender, EventArgs e)
        {
            ((sender as Button).CommandParameter as PackingItem).AddItem?.Invoke(sender, e);
        }
    }
}
