// Stand-in for Syncfusion.Pdf.Tables' PdfLightTable (Syncfusion's PDF library): lays its rows out cell by
// cell on a page (column spans, row styles, layout events), moving to a new page when a row no longer
// fits. Not the real library.
using System;
using System.Collections.Generic;
using System.Linq;
using Syncfusion.Drawing;
using Syncfusion.Pdf.Graphics;

namespace Syncfusion.Pdf.Tables
{
    public class PdfLightTable
    {
        public PdfLightTableDataSourceType DataSourceType { get; set; }
        public PdfLightTableStyle Style { get; } = new PdfLightTableStyle();
        /// <summary>
        /// Never read by Draw, like DataSourceType, HeaderStyle and ShowHeader: rows are never
        /// split across pages and no header row is drawn, whereas the library draws the column
        /// header when ShowHeader is set.
        /// </summary>
        public bool AllowRowBreakAcrossPages { get; set; }
        public List<PdfColumn> Columns { get; } = new List<PdfColumn>();
        public PdfRowCollection Rows { get; } = new PdfRowCollection();

        public event BeginRowLayoutEventHandler BeginRowLayout;
        public event BeginCellLayoutEventHandler BeginCellLayout;

        public PdfLightTableLayoutResult Draw(PdfPage page, float x, float y)
        {
            float spacing = Style.CellSpacing, top = y;
            for (int r = 0; r < Rows.Count; r++)
            {
                var row = new BeginRowLayoutEventArgs(r) { CellStyle = Style.DefaultStyle };
                BeginRowLayout?.Invoke(this, row);
                var style = row.CellStyle ?? new PdfCellStyle();
                var font = style.Font ?? Style.DefaultStyle?.Font ?? new PdfStandardFont(PdfFontFamily.Helvetica, 8);
                // The height comes only from MinimalHeight and the font size times 1.4, with no
                // measuring or wrapping of the text; the library sizes each row to its content.
                float height = Math.Max(row.MinimalHeight, font.Size * 1.4f);
                if (y + height > page.GetClientSize().Height && y > 0)
                {
                    page = page.Document.Pages.Add();
                    y = top = 0;
                }
                float cx = x;
                for (int c = 0; c < Columns.Count; )
                {
                    int span = Math.Max(1, row.ColumnSpanMap?[c] ?? 1);
                    float width = Columns.Skip(c).Take(span).Sum(col => col.Width) + spacing * (span - 1);
                    var bounds = new RectangleF(cx, y, width, height);
                    page.Graphics.DrawRectangle(style.BorderPen, style.BackgroundBrush, cx, y, width, height);
                    BeginCellLayout?.Invoke(this, new BeginCellLayoutEventArgs(r, c, bounds, page.Graphics));
                    var text = Rows[r].Values[c]?.ToString();
                    if (!string.IsNullOrEmpty(text))
                        page.Graphics.DrawString(text, font, style.TextBrush ?? PdfBrushes.Black, bounds, style.StringFormat ?? Columns[c].StringFormat);
                    cx += width + spacing;
                    c += span;
                }
                y += height + spacing;
            }
            return new PdfLightTableLayoutResult { Bounds = new RectangleF(x, top, Columns.Sum(col => col.Width + spacing), y - top) };
        }
    }

    public enum PdfLightTableDataSourceType { List }

    public class PdfLightTableStyle
    {
        public PdfCellStyle DefaultStyle { get; set; }
        public PdfCellStyle HeaderStyle { get; set; }
        public float CellSpacing { get; set; }
        public bool ShowHeader { get; set; }
    }

    public class PdfCellStyle
    {
        public PdfCellStyle() { }
        public PdfCellStyle(PdfFont font, PdfBrush fontBrush, PdfPen borderPen) { Font = font; TextBrush = fontBrush; BorderPen = borderPen; }
        public PdfFont Font { get; set; }
        public PdfBrush TextBrush { get; set; }
        public PdfBrush BackgroundBrush { get; set; }
        public PdfPen BorderPen { get; set; }
        public PdfStringFormat StringFormat { get; set; }
    }

    public class PdfColumn
    {
        public float Width { get; set; }
        public PdfStringFormat StringFormat { get; set; }
    }

    public class PdfRow
    {
        public object[] Values { get; set; }
    }

    public class PdfRowCollection : List<PdfRow>
    {
        public void Add(object[] values) => Add(new PdfRow { Values = values });
    }

    public delegate void BeginRowLayoutEventHandler(object sender, BeginRowLayoutEventArgs args);

    public delegate void BeginCellLayoutEventHandler(object sender, BeginCellLayoutEventArgs args);

    public class BeginRowLayoutEventArgs : EventArgs
    {
        internal BeginRowLayoutEventArgs(int rowIndex) { RowIndex = rowIndex; }
        public int RowIndex { get; }
        public int[] ColumnSpanMap { get; set; }
        public PdfCellStyle CellStyle { get; set; }
        public float MinimalHeight { get; set; }
    }

    public class BeginCellLayoutEventArgs : EventArgs
    {
        internal BeginCellLayoutEventArgs(int rowIndex, int cellIndex, RectangleF bounds, PdfGraphics graphics)
        { RowIndex = rowIndex; CellIndex = cellIndex; Bounds = bounds; Graphics = graphics; }
        public int RowIndex { get; }
        public int CellIndex { get; }
        public RectangleF Bounds { get; }
        public PdfGraphics Graphics { get; }
    }

    public class PdfLightTableLayoutResult
    {
        public RectangleF Bounds { get; internal set; }
    }
}
