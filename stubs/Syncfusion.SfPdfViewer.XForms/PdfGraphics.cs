// Stand-in for Syncfusion.Pdf.Graphics (Syncfusion's PDF library): fonts, brushes, pens, string formats,
// bitmaps and a PdfGraphics that records drawing calls for PdfSharpCore to carry out. Not the real library.
using System;
using System.Collections.Generic;
using System.IO;
using PdfSharpCore.Drawing;
using PdfSharpCore.Fonts;
using PdfSharpCore.Pdf;
using Syncfusion.Drawing;

namespace Syncfusion.Pdf.Graphics
{
    public class PdfGraphics
    {
        readonly List<Action<XGraphics, double, double>> calls = new List<Action<XGraphics, double, double>>();

        internal void Replay(XGraphics gfx, double x, double y) => calls.ForEach(call => call(gfx, x, y));

        public void DrawRectangle(PdfPen pen, PdfBrush brush, float x, float y, float width, float height) =>
            calls.Add((g, ox, oy) =>
            {
                if (brush != null) g.DrawRectangle(brush.XBrush, ox + x, oy + y, width, height);
                if (pen != null && pen.Color.A > 0) g.DrawRectangle(pen.XPen, ox + x, oy + y, width, height);
            });

        public void DrawString(string s, PdfFont font, PdfBrush brush, float x, float y) =>
            calls.Add((g, ox, oy) => g.DrawString(s, font.XFont, brush.XBrush, ox + x, oy + y, XStringFormats.TopLeft));

        internal void DrawString(string s, PdfFont font, PdfBrush brush, RectangleF r, PdfStringFormat format) =>
            calls.Add((g, ox, oy) => g.DrawString(s, font.XFont, brush.XBrush, new XRect(ox + r.X, oy + r.Y, r.Width, r.Height),
                format?.LineAlignment == PdfVerticalAlignment.Middle ? XStringFormats.CenterLeft : XStringFormats.TopLeft));

        public void DrawImage(PdfImage image, PointF point, SizeF size) =>
            calls.Add((g, ox, oy) => g.DrawImage(image.XImage, ox + point.X, oy + point.Y, size.Width, size.Height));
    }

    public enum PdfFontFamily { Helvetica }

    public enum PdfFontStyle { Regular, Bold }

    public abstract class PdfFont
    {
        internal XFont XFont;
        internal float Size;
    }

    /// <summary>The standard fonts are drawn with DejaVu Sans (from Debian's fonts-dejavu-core).</summary>
    public class PdfStandardFont : PdfFont
    {
        static PdfStandardFont() => GlobalFontSettings.FontResolver = new DejaVuResolver();

        public PdfStandardFont(PdfFontFamily family, float size, PdfFontStyle style = PdfFontStyle.Regular)
        {
            Size = size;
            // The family name is passed on, but the resolver below maps every family to DejaVu
            // Sans, so text is embedded in that face rather than drawn with the PDF standard
            // Helvetica the library uses.
            XFont = new XFont(family.ToString(), size, style == PdfFontStyle.Bold ? XFontStyle.Bold : XFontStyle.Regular,
                new XPdfFontOptions(PdfFontEncoding.WinAnsi));
        }

        class DejaVuResolver : IFontResolver
        {
            public string DefaultFontName => "DejaVuSans";
            public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic) =>
                new FontResolverInfo(isBold ? "DejaVuSans-Bold" : "DejaVuSans");
            public byte[] GetFont(string faceName) => File.ReadAllBytes("/usr/share/fonts/truetype/dejavu/" + faceName + ".ttf");
        }
    }

    public struct PdfColor
    {
        internal readonly Color Color;
        public PdfColor(Color color) { Color = color; }
        internal XColor XColor => XColor.FromArgb(Color.A, Color.R, Color.G, Color.B);
    }

    public abstract class PdfBrush
    {
        internal abstract XBrush XBrush { get; }
        internal abstract PdfColor Color { get; }
    }

    public class PdfSolidBrush : PdfBrush
    {
        readonly PdfColor color;
        public PdfSolidBrush(PdfColor color) { this.color = color; }
        internal override XBrush XBrush => new XSolidBrush(color.XColor);
        internal override PdfColor Color => color;
    }

    public static class PdfBrushes
    {
        static PdfBrush Of(int r, int g, int b) => new PdfSolidBrush(new PdfColor(Drawing.Color.FromArgb(255, r, g, b)));
        public static PdfBrush Black => Of(0, 0, 0);
        public static PdfBrush White => Of(255, 255, 255);
        public static PdfBrush OrangeRed => Of(255, 69, 0);
    }

    public class PdfPen
    {
        readonly float width;
        internal readonly Color Color;
        public PdfPen(PdfBrush brush, float width) { Color = brush.Color.Color; this.width = width; }
        internal XPen XPen => new XPen(XColor.FromArgb(Color.A, Color.R, Color.G, Color.B), width);
    }

    public static class PdfPens
    {
        public static PdfPen Transparent => new PdfPen(new PdfSolidBrush(new PdfColor(Drawing.Color.FromArgb(0, 0, 0, 0))), 1);
        public static PdfPen Black => new PdfPen(PdfBrushes.Black, 1);
    }

    public enum PdfTextAlignment { Left }

    public enum PdfVerticalAlignment { Middle }

    public class PdfStringFormat
    {
        internal PdfVerticalAlignment? LineAlignment;
        /// <summary>
        /// The horizontal alignment argument is dropped, so rectangle text is always left-aligned;
        /// only a Middle line alignment changes how it is placed.
        /// </summary>
        public PdfStringFormat(PdfTextAlignment alignment, PdfVerticalAlignment lineAlignment) { LineAlignment = lineAlignment; }
    }

    public abstract class PdfImage
    {
        internal XImage XImage;
    }

    /// <summary>An image (PNG, JPEG) read from a stream.</summary>
    public class PdfBitmap : PdfImage
    {
        public PdfBitmap(Stream stream)
        {
            var bytes = new MemoryStream();
            stream.CopyTo(bytes);
            XImage = XImage.FromStream(() => new MemoryStream(bytes.ToArray()));
        }
    }
}
