/*
 * Builds a PDF packing list from the groups the user has selected in PdfSettings and hands it to
 * the platform's ISave service. GeneratePdf gives every page a header template, then fills one
 * light table per selected group through PopulateTable. The table is laid out as two columns of
 * items, each item with a checkbox, and is followed by any extra blank checkbox lines. Each table
 * starts on a new page when lists must be kept apart or when the running y offset has passed 65%
 * of the page height. Two static layout handlers style the group title row and draw the checkbox
 * squares while the table renders.
 */
using AlraFen.Models;
using Syncfusion.Drawing;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf.Tables;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Xamarin.Forms;
using Color = Xamarin.Forms.Color;
namespace AlraFen.Services
{
    public class PdfService
    {
        /// <summary>
        /// Text shown in place of an item name for an empty line the user can write on;
        /// AddDataToTable also uses it to fill the second half of a row that has no item.
        /// </summary>
        public static string BlankCheckboxLine = "______________";
        /// <summary>
        /// Tables are stacked down the page using y, the bottom of the last drawn table plus a 50
        /// point gap.
        /// </summary>
        public static async void GeneratePdf(System.Collections.ObjectModel.ObservableCollection<TabbedPagePackingList.PackingItemGroup> packingListGroups)
        {
            //Create a new PDF document.
            PdfDocument doc = new PdfDocument();
            //Set margin to 40
            doc.PageSettings.Margins.All = 40;

            //Add a page to the document.
            var pageHeight = doc.Pages.Add().Size.Height;
            // Client width is the page width minus the 40 point margins; it sizes both the header
            // and the item columns.
            var currentPageClientWidth = doc.Pages[0].GetClientSize().Width;
            doc.Template.Top = GeneratePageHeader(currentPageClientWidth);
            float y = 0;
            var selectedLists = PdfSettings.SelectedLists;
            foreach (var packingItemGroup in packingListGroups)
            {
                if (selectedLists.Contains(packingItemGroup.GroupName))
                {
                    PdfLightTable lightTable = new PdfLightTable();
                    PopulateTable(packingItemGroup, lightTable, currentPageClientWidth);

                    // The page counts as full once the next table would start more than 65% of the
                    // way down, so a new list does not begin near the bottom of a page.
                    var atleastHalfFull = y > pageHeight * .65;
                    // The y > 0 check stops a blank page from being added before the first table.
                    if ((PdfSettings.PlaceEachListOnSeparatePages || atleastHalfFull)
                        && y > 0)
                    {
                        doc.Pages.Add();
                        y = 0;
                    }
                    // Tables are always drawn on the newest page, the one a page break above would
                    // just have added.
                    int pageIndex = doc.Pages.Count - 1;
                    PdfLightTableLayoutResult lightTableResult = lightTable.Draw(doc.Pages[pageIndex], 0, y);
                    var actualHeight = lightTableResult.Bounds.Height;
                    var bottomHeight = lightTableResult.Bounds.Bottom;
                    //Bounds of last drawn grid.
                    RectangleF bounds = lightTableResult.Bounds;
                    y = bottomHeight + 50;
                }
            }
            //Save the document into stream
            MemoryStream stream = new MemoryStream();
            // The stream is filled before Close(true) releases the document and before it is
            // passed to the save service.
            doc.Save(stream);

            //Close the document
            doc.Close(true);
            await DependencyService.Get<ISave>().SavePdf(stream);
        }

        private static void table_BeginRowLayout(object sender, BeginRowLayoutEventArgs args)
        {
            // Only row 0, the group name row added first by AddDataToTable, gets the title
            // styling.
            if (args.RowIndex == 0)
            {
                // Putting CC after the # turns a six-digit theme colour into an eight-digit one
                // with alpha 0xCC (204 of 255, about 80%). The 0 to 1 colour parts are then scaled
                // to 0 to 255 for the PDF colour.
                var color = Color.FromHex(AppSettings.AppliedThemeCardHexNumber.Replace("#", "#CC"));
                PdfSolidBrush brush2 = new PdfSolidBrush(new PdfColor(Syncfusion.Drawing.Color.FromArgb((int)(color.A * 255), (int)(color.R * 255), (int)(color.G * 255), (int)(color.B * 255))));
                //Span the first column across all five cells.
                args.ColumnSpanMap = new int[] { 5, 0, 0, 0, 0 };

                //Apply formatting property to entire row.
                PdfCellStyle style = new PdfCellStyle();
                style.BackgroundBrush = brush2;
                //Set transparent border for table header
                style.BorderPen = PdfPens.Transparent;
                style.TextBrush = PdfBrushes.Black;
                style.StringFormat = new PdfStringFormat(PdfTextAlignment.Left, PdfVerticalAlignment.Middle);
                style.Font = new PdfStandardFont(PdfFontFamily.Helvetica, 16, PdfFontStyle.Bold);
                args.CellStyle = style;
                args.MinimalHeight = 20f;
            }

        }
        //Draw a checkbox in front of each item.
        private static void pdfLightTable_BeginCellLayout(object sender, BeginCellLayoutEventArgs args)
        {

            PdfLightTable table = (PdfLightTable)sender;
            var color = Color.FromHex(AppSettings.AppliedThemeCardHexNumber);
            PdfSolidBrush brush2 = new PdfSolidBrush(new PdfColor(Syncfusion.Drawing.Color.FromArgb((int)(color.A * 255), (int)(color.R * 255), (int)(color.G * 255), (int)(color.B * 255))));

            // Checkboxes are drawn in cell 0 on every item row, and in cell 3 only when column 4
            // has text. This keeps a row with an empty second half from showing a box with nothing
            // beside it.
            if (args.RowIndex != 0)
            {
                if (args.CellIndex == 0 || args.CellIndex == 3 && !string.IsNullOrWhiteSpace(table.Rows[args.RowIndex].Values[4].ToString()))
                {
                    // The 10x10 box is centred vertically: for a cell 20 points high it starts 5
                    // points below the top of the cell.
                    args.Graphics.DrawRectangle(new PdfPen(brush2, 1), PdfBrushes.White
                        , args.Bounds.X
                        , ((args.Bounds.Height - 10) / 2) + args.Bounds.Y
                        , 10
                        , 10);
                }
            }
        }

        static void PopulateTable(TabbedPagePackingList.PackingItemGroup packingItems
            , PdfLightTable lightTable
            , float usablePageWidth)
        {
            lightTable.DataSourceType = PdfLightTableDataSourceType.List;
            //Apply style to the table.
            lightTable.Style.DefaultStyle = GenerateDefaultCellStyle();
            //Set the cell spacing
            lightTable.Style.CellSpacing = 2;

            //Show header
            lightTable.Style.ShowHeader = false;

            lightTable.Style.HeaderStyle = GenerateRealTableHeader();

            //Keep rows from breaking across pages.
            lightTable.AllowRowBreakAcrossPages = false;
            // Both handlers are static and read AppSettings, so they style every table the same
            // way.
            lightTable.BeginRowLayout += new BeginRowLayoutEventHandler(table_BeginRowLayout);
            lightTable.BeginCellLayout += new BeginCellLayoutEventHandler(pdfLightTable_BeginCellLayout);
            GenerateColumns(lightTable, usablePageWidth);
            if (packingItems != null)
                AddDataToTable(lightTable, packingItems);
        }
        private static PdfCellStyle GenerateDefaultCellStyle()
        {
            return new PdfCellStyle()
            {
                BorderPen = PdfPens.Transparent,
                Font = new PdfStandardFont(PdfFontFamily.Helvetica, 14),
            };
        }
        private static PdfCellStyle GenerateRealTableHeader()
        {
            return new PdfCellStyle(new PdfStandardFont(PdfFontFamily.Helvetica, 14), PdfBrushes.OrangeRed, PdfPens.Black);
        }
        private static PdfPageTemplateElement GeneratePageHeader(float usablePageWidth)
        {
            //Create page header with 40 height.
            var headerHeight = 40f;
            PdfPageTemplateElement pageHeader = new PdfPageTemplateElement(new RectangleF(0, 0, usablePageWidth, headerHeight));

            float imageX = 0;
            // When the image is drawn it fills the first 40 points, and imageX shifts the app name
            // to the right of it.
            if (AppSettings.IsAlraFen)
            {
                float fixedHeight = 40;
                imageX = 40;
                //create image
                PdfImage image = new PdfBitmap(typeof(App).GetTypeInfo().Assembly.GetManifestResourceStream("AlraFen.Images.ClockLauncher.png"));
                pageHeader.Graphics.DrawImage(image, new PointF(0, 0), new SizeF(imageX, fixedHeight));
            }

            float fontSize = 14;
            PdfFont font = new PdfStandardFont(PdfFontFamily.Helvetica, fontSize);

            // The text is placed at 40/2 - 14/2 = 13 points from the top, which roughly centres a
            // 14 point font in the 40 point header.
            pageHeader.Graphics.DrawString(AppSettings.CurrentAppNameText,
                font, PdfBrushes.Black, imageX, headerHeight / 2 - fontSize / 2);

            return pageHeader;
        }
        private static void GenerateColumns(PdfLightTable lightTable, float usablePageWidth)
        {
            PdfColumn checkBoxColumn = new PdfColumn();
            checkBoxColumn.Width = 20;

            PdfColumn itemTextColumn = new PdfColumn();
            itemTextColumn.StringFormat = new PdfStringFormat(PdfTextAlignment.Left, PdfVerticalAlignment.Middle);

            PdfColumn spacerColumn = new PdfColumn();
            spacerColumn.Width = 16;

            // The same checkbox and text column objects are added twice, so the width given to
            // itemTextColumn below applies to both text columns.
            lightTable.Columns.Add(checkBoxColumn);
            lightTable.Columns.Add(itemTextColumn);
            lightTable.Columns.Add(spacerColumn);
            lightTable.Columns.Add(checkBoxColumn);
            lightTable.Columns.Add(itemTextColumn);

            var checkBoxColumnWidth = (checkBoxColumn.Width * 2);
            var cellSpacingWidth = (lightTable.Style.CellSpacing * 2) * lightTable.Columns.Count;
            var endSpacingWith = spacerColumn.Width;
            // Example: with a usable width of 515, spacing is 2*2*5 = 20, checkboxes 40 and spacer
            // 16, giving (515 - 20 - 40 - 16) / 2 = 219.5 per text column.
            itemTextColumn.Width = (usablePageWidth - cellSpacingWidth - checkBoxColumnWidth - endSpacingWith) / 2;
        }
        private static void AddDataToTable(PdfLightTable lightTable, TabbedPagePackingList.PackingItemGroup packingItemGroup)
        {
            lightTable.Rows.Add(new object[] { " " + packingItemGroup.GroupName, "", "", "", "" });
            var itemsCount = packingItemGroup.Count;
            // Items are split top to bottom into two halves. Row i holds item i on the left and
            // item i + count on the right. With 5 items, count is 3 and the rows pair 0 with 3, 1
            // with 4, and 2 with either a blank line or nothing.
            var count = (int)(Math.Ceiling((double)itemsCount / 2));

            var itemsUsed = 0;
            for (int i = 0; i < count; i++)
            {
                var j = i + count;
                var itemTwo = "";
                if (j <= itemsCount - 1)
                {
                    itemTwo = packingItemGroup[j].ItemName;
                }
                else if (PdfSettings.BlankCheckboxesCount > 0)
                {
                    itemTwo = BlankCheckboxLine;
                    // A right-hand slot filled with a blank line counts against
                    // BlankCheckboxesCount, so the loop below adds only the rest.
                    itemsUsed++;
                }
                lightTable.Rows.Add(new object[] { "", packingItemGroup[i].ItemName, "", "", itemTwo });
            }
            var remainingCount = PdfSettings.BlankCheckboxesCount - itemsUsed;
            // Blank lines are split the same way. Example: 3 remaining gives 2 rows, the first
            // with blanks on both sides and the second with one on the left only. A remaining
            // count of 0 or less adds no rows.
            var BlankCount = (int)(Math.Ceiling((double)(remainingCount) / 2));

            for (int i = 0; i < BlankCount; i++)
            {
                var j = i + BlankCount;
                var itemTwo = "";
                if (j <= remainingCount - 1)
                {
                    itemTwo = BlankCheckboxLine;
                }
                lightTable.Rows.Add(new object[] { "", BlankCheckboxLine, "", "", itemTwo });
            }

        }
    }
}
