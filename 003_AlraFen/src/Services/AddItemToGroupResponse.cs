/*
 * Plain data holder pairing a selected group name with an added item's name.
 */
namespace AlraFen.Services
{
    public class AddItemToGroupResponse
    {
        public string SelectedGroupName { get; set; }
        public string AddedItemName { get; set; }
    }
}
