/*
 * Holds two strings: a selected group name and an added item name.
 */
namespace CyteraTrivia.Services
{
  public class AddItemToGroupResponse
  {
    public string SelectedGroupName { get; set; }
    public string AddedItemName { get; set; }
  }
}
