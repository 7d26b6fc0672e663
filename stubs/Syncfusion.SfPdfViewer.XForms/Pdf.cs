// Stand-in for Syncfusion.Pdf's document, pages and page template (Syncfusion's PDF library): pages record
// what is drawn on them; Save hands the drawing to the served PdfSharpCore, with the Top template
// drawn at the head of every page. Not the real library.
using System.Collections.Generic;
using System.IO;
using PdfSharpCore.Drawing;
using Syncfusion.Drawing;
using Syncfusion.Pdf.Graphics;

namespace Syncfusion.Pdf
{
    public class PdfDocument
    {
        public PdfDocument() { Pages = new PdfPageCollection(this); }

        public PdfPageSettings PageSettings { get; } = new PdfPageSettings();
        public PdfPageCollection Pages { get; }
        public PdfDocumentTemplate Template { get; } = new PdfDocumentTemplate();

        internal float HeaderHeight => Template.Top?.Bounds.Height ?? 0;

        public void Save(Stream stream)
        {
            var output = new PdfSharpCore.Pdf.PdfDocument();
            var margins = PageSettings.Margins;
            foreach (var page in Pages.List)
            {
                var outPage = output.AddPage();
                outPage.Width = page.Size.Width;
                outPage.Height = page.Size.Height;
                using (var gfx = XGraphics.FromPdfPage(outPage))
                {
                    Template.Top?.Graphics.Replay(gfx, margins.Left, margins.Top);
                    page.Graphics.Replay(gfx, margins.Left, margins.Top + HeaderHeight);
                }
            }
            output.Save(stream, false);
        }

        /// <summary>
        /// The argument is ignored and only the recorded pages are dropped.
        /// </summary>
        public void Close(bool completely) => Pages.List.Clear();
    }

    public class PdfPageSettings
    {
        public PdfMargins Margins { get; } = new PdfMargins();
    }

    public class PdfMargins
    {
        public float Left, Top, Right, Bottom;
        public float All { set => Left = Top = Right = Bottom = value; }
    }

    public class PdfDocumentTemplate
    {
        public PdfPageTemplateElement Top { get; set; }
    }

    public class PdfPageTemplateElement
    {
        public PdfPageTemplateElement(RectangleF bounds) { Bounds = bounds; }
        public RectangleF Bounds { get; }
        public PdfGraphics Graphics { get; } = new PdfGraphics();
    }

    public class PdfPageCollection
    {
        readonly PdfDocument doc;
        internal readonly List<PdfPage> List = new List<PdfPage>();
        internal PdfPageCollection(PdfDocument doc) { this.doc = doc; }

        public PdfPage Add()
        {
            var page = new PdfPage(doc);
            List.Add(page);
            return page;
        }

        public PdfPage this[int index] => List[index];
        public int Count => List.Count;
    }

    /// <summary>An A4 page; its Graphics draws inside the margins, below the Top template.</summary>
    public class PdfPage
    {
        internal readonly PdfDocument Document;
        internal PdfPage(PdfDocument doc) { Document = doc; }

        /// <summary>
        /// Fixed at A4 in points for every page, whatever the page settings; the library takes the
        /// page size from the document's settings.
        /// </summary>
        public SizeF Size { get; } = new SizeF(595, 842);
        internal PdfGraphics Graphics { get; } = new PdfGraphics();

        public SizeF GetClientSize()
        {
            var m = Document.PageSettings.Margins;
            return new SizeF(Size.Width - m.Left - m.Right, Size.Height - m.Top - m.Bottom - Document.HeaderHeight);
        }
    }
}
