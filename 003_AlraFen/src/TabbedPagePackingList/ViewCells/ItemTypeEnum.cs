/*
 * Marks a packing-list cell as an item or an add-item entry; values start at 1, so zero matches
 * neither.
 */
using System.Diagnostics.CodeAnalysis;

namespace AlraFen.TabbedPagePackingList.ViewCells
{
    [SuppressMessage("ReSharper", "CommentTypo")]
    [SuppressMessage("Type", "PossibleNullReferenceException")]
    public enum ItemTypeEnum
    {
        Item = 1,
        AddItem = 2
    }
}
