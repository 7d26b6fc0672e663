/*
 * Code-behind for a list cell that loads its compiled XAML and passes delete-button clicks on to
 * the item bound to the button.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlraFen.TabbedPagePackingList.ViewCells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PrefillViewCell : ViewCell
    {
        public PrefillViewCell()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The button's CommandParameter must hold a PackingItem; the original sender and args go
        /// to that item's DeleteItem, and nothing runs if DeleteItem is unset.
        /// </summary>
        void DeletePackingItem_Clicked(object sender, EventArgs e)
        {
            ((sender as Button).CommandParameter as PackingItem).DeleteItem?.Invoke(sender, e);
        }
    }
}
