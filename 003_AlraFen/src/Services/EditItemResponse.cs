/*
 * Plain data holder with a group name, the item name to edit and its new name.
 */
namespace AlraFen.Services
{
    public class EditItemResponse
    {
        public string SelectedGroupName { get; set; }
        public string ItemNameToEdit { get; set; }
        public string EditedItemName { get; set; }
    }
}
