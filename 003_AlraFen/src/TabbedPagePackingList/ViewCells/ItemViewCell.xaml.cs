/*
 * Cell whose delete and rename buttons hand their clicks to delegates on the PackingItem bound to
 * each button's CommandParameter.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlraFen.TabbedPagePackingList.ViewCells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ItemViewCell : ViewCell
    {
        public ItemViewCell()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Passes the original sender and args through, and does nothing if DeleteItem is unset.
        /// </summary>
        private void DeletePackingItem_Clicked(object sender, EventArgs e)
        {
            ((sender as Button).CommandParameter as PackingItem).DeleteItem?.Invoke(sender, e);

        }

        private void EditPackingItemName_Clicked(object sender, EventArgs e)
        {
            ((sender as ImageButton).CommandParameter as PackingItem).EditItemName?.Invoke(sender, e);
        }
    }
}
