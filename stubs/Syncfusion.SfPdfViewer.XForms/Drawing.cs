// Stand-in for Syncfusion.Drawing (Syncfusion's PDF library): the geometry and colour values that the
// code passes to the PDF stand-in. Not the real library.
namespace Syncfusion.Drawing
{
    public struct RectangleF
    {
        public RectangleF(float x, float y, float width, float height) { X = x; Y = y; Width = width; Height = height; }
        public float X { get; set; }
        public float Y { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
        public float Bottom => Y + Height;
    }

    public struct PointF
    {
        public PointF(float x, float y) { X = x; Y = y; }
        public float X { get; set; }
        public float Y { get; set; }
    }

    public struct SizeF
    {
        public SizeF(float width, float height) { Width = width; Height = height; }
        public float Width { get; set; }
        public float Height { get; set; }
    }

    public struct Color
    {
        public byte A, R, G, B;
        public static Color FromArgb(int alpha, int red, int green, int blue) =>
            new Color { A = (byte)alpha, R = (byte)red, G = (byte)green, B = (byte)blue };
    }
}
