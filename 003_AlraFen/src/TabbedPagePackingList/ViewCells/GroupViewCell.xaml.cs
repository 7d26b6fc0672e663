/*
 * Forwards button clicks in a list cell to delegates on the PackingItemGroup bound as each
 * button's CommandParameter.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlraFen.TabbedPagePackingList.ViewCells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GroupViewCell : ViewCell
    {

        public GroupViewCell()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Passes the original sender and arguments on unchanged; nothing happens if the group's
        /// delete delegate is null.
        /// </summary>
        private void DeletePackingGroup_Clicked(object sender, EventArgs e)
        {
            ((sender as Button).CommandParameter as PackingItemGroup).DeleteGroup_Clicked?.Invoke(sender, e);
        }

        /// <summary>
        /// Forwards clicks the same way as delete, but the sender here is an ImageButton.
        /// </summary>
        private void EditGroupName_Clicked(object sender, EventArgs e)
        {
            ((sender as ImageButton).CommandParameter as PackingItemGroup).EditGroupName_Clicked?.Invoke(sender, e);
        }
    }
}
