/*
 * Picks the cell template for each entry of the grouped list. A PackingItemGroup whose GroupType
 * is Group gets the group cell, and every other entry gets the add-group cell, including objects
 * that are not groups at all.
 */
using AlraFen.TabbedPagePackingList.ViewCells;
using Xamarin.Forms;

namespace AlraFen.TabbedPagePackingList
{
    internal class GroupDataTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Both templates are built once in the constructor, and the same instances are returned
        /// for every item.
        /// </summary>
        private readonly DataTemplate groupViewCell;
        private readonly DataTemplate addGroupViewCell;

        public GroupDataTemplateSelector()
        {
            // Retain instances!
            this.groupViewCell = new DataTemplate(typeof(GroupViewCell));
            this.addGroupViewCell = new DataTemplate(typeof(AddGroupViewCell));
        }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            var itemGroup = item as PackingItemGroup;
            if (itemGroup != null)
            {
                if (itemGroup.GroupType == GroupTypeEnum.Group)
                {
                    return groupViewCell;
                }
                else if (itemGroup.GroupType == GroupTypeEnum.AddGroup)
                {
                    return addGroupViewCell;
                }
            }

            return addGroupViewCell;
        }
    }
}
