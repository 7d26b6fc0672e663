/*
 * Wraps the static PdfSettings in instance properties and forwards every get and set, so each read
 * returns the current stored value.
 */
namespace AlraFen.Models
{
    using AlraFen.Enums;
    using AlraFen.ExtentionMethods;
    using AlraFen.Interfaces;
    using Plugin.InAppBilling;
    using System.Collections.Generic;
    using Xamarin.Forms;

    public class PdfSettingsModel
    {
        public bool PlaceEachListOnSeparatePages { get => PdfSettings.PlaceEachListOnSeparatePages; set => PdfSettings.PlaceEachListOnSeparatePages = value; }
        public int BlankCheckboxesCount { get => PdfSettings.BlankCheckboxesCount; set => PdfSettings.BlankCheckboxesCount = value; }
        public string PdfFileName { get => PdfSettings.PdfFileName; set => PdfSettings.PdfFileName = value; }
        /// <summary>
        /// Reads return a fresh list, so assign a modified list back to store it.
        /// </summary>
        public List<string> SelectedLists { get => PdfSettings.SelectedLists; set => PdfSettings.SelectedLists = value; }
    }
}
