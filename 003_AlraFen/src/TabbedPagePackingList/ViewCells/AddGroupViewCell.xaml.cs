/*
 * Defines a list cell whose button passes its click on to the PackingItemGroup bound as the
 * button's CommandParameter.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlraFen.TabbedPagePackingList.ViewCells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddGroupViewCell : ViewCell
    {
        public AddGroupViewCell()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Nothing happens when that group's AddGroup delegate is null.
        /// </summary>
        private void AddGroup_Clicked(object sender, EventArgs e)
        {
            ((sender as Button).CommandParameter as PackingItemGroup).AddGroup?.Invoke();
        }
    }
}
