/*
 * Marks a packing-list cell as a group or as an add-group entry.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;

namespace AlraFen.TabbedPagePackingList.ViewCells
{
    [SuppressMessage("ReSharper", "CommentTypo")]
    [SuppressMessage("Type", "PossibleNullReferenceException")]
    public enum GroupTypeEnum
    {
        /// <summary>
        /// Values start at 1, so the default value zero matches neither member.
        /// </summary>
        Group = 1,
        AddGroup = 2
    }
}
