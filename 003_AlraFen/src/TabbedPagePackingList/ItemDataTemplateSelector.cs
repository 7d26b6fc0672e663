/*
 * Chooses the cell template for each packing list row from its ItemType: AddItem rows get the
 * add-item cell, and all other types get the ordinary item cell.
 */
using AlraFen.ExtentionMethods;
using AlraFen.TabbedPagePackingList.ViewCells;
using Xamarin.Forms;

namespace AlraFen.TabbedPagePackingList
{
    internal class ItemDataTemplateSelector : DataTemplateSelector
    {
        private readonly DataTemplate itemViewCell;
        private readonly DataTemplate addItemViewCell;

        public ItemDataTemplateSelector()
        {
            this.itemViewCell = new DataTemplate(typeof(ItemViewCell));
            this.addItemViewCell = new DataTemplate(typeof(AddItemViewCell));
        }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // The item is cast with as and then read without a null check, so every bound item is
            // expected to be a PackingItem.
            var packingTable = item as PackingItem;

            if (packingTable.ItemType == ItemTypeEnum.Item)
            {
                return itemViewCell;
            }
            else if (packingTable.ItemType == ItemTypeEnum.AddItem)
            {
                return addItemViewCell;
            }
            return itemViewCell;
        }
    }
}
