/*
 * Stores PDF export choices as static properties, each backed by a named key in
 * AppSettingsService, so the values persist and every reader shares them. Two badge texts are
 * derived from the "used" flags, the file name falls back to a default, and the selected list
 * names are kept as one comma-joined string.
 */
namespace AlraFen.Models
{
    using System.Collections.Generic;
    using System.Linq;
    using AlraFen.Services;

    public class PdfSettings
    {
        public static bool PlaceEachListOnSeparatePages
        {
            get => AppSettingsService.GetBool("PlaceEachListOnSeparatePages");
            set => AppSettingsService.SetBool("PlaceEachListOnSeparatePages", value);
        }

        public static int BlankCheckboxesCount
        {
            get => AppSettingsService.GetInt("BlankCheckboxesCount");
            set => AppSettingsService.SetInt("BlankCheckboxesCount", value);
        }

        /// <summary>
        /// Shows "NEW!" until UserHasUsedPrintPdf is set to true, then an empty string.
        /// </summary>
        public static string PdfNewBadgeText { get => UserHasUsedPrintPdf ? "" : "NEW!"; }

        public static bool UserHasUsedPrintPdf
        {
            get => AppSettingsService.GetBool("UserHasUsedPrintPdf");
            set => AppSettingsService.SetBool("UserHasUsedPrintPdf", value);
        }

        public static string EmailButtonSendBadgeText { get => UserHasUsedSendPdf ? "" : "Send"; }

        public static bool UserHasUsedSendPdf
        {
            get => AppSettingsService.GetBool("UserHasUsedSendPdf");
            set => AppSettingsService.SetBool("UserHasUsedSendPdf", value);
        }

        public static string PackingListPdfFilePath
        {
            get => AppSettingsService.GetString("PackingListPdfFilePath");
            set => AppSettingsService.SetString("PackingListPdfFilePath", value);
        }

        public static string PdfFileNameWithExtension { get => PdfFileName + ".pdf"; }

        public static string PdfFileName
        {
            get
            {
                var fileName = AppSettingsService.GetString("PdfFileName");
                // A null, empty or all-space stored name falls back to "CountdownPackingList",
                // which gives "CountdownPackingList.pdf" as the full file name.
                fileName = string.IsNullOrWhiteSpace(fileName) ? "CountdownPackingList" : fileName;
                return fileName;
            }
            set => AppSettingsService.SetString("PdfFileName", value);
        }

        public static List<string> SelectedLists
        {
            get
            {
                // Each read builds a new list, so edits made in place are lost unless the list is
                // assigned back.
                var selectedLists = new List<string>();
                var listText = AppSettingsService.GetString("SelectedLists");
                if (!string.IsNullOrWhiteSpace(listText))
                {
                    selectedLists = listText.Split(',').ToList();
                }
                return selectedLists;
            }
            // ["Food","Toys"] is stored as "Food,Toys"; a name that contains a comma comes back as
            // two entries, and an empty list reads back as empty.
            set => AppSettingsService.SetString("SelectedLists", string.Join(",", value));
        }
    }
}
