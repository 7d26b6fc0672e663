// Stand-in of Android.Graphics (Mono.Android): colours, bitmaps and BitmapFactory, decoding, scaling and
// encoding by handing on to SixLabors.ImageSharp. Not the real platform.
using System;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Formats.Jpeg;
using SixLabors.ImageSharp.PixelFormats;
using SixLabors.ImageSharp.Processing;

namespace Android.Graphics
{
    public struct Color
    {
        readonly int argb;
        public Color(int argb) { this.argb = argb; }

        public static Color Blue => new Color(unchecked((int)0xFF0000FF));
        public static Color White => new Color(unchecked((int)0xFFFFFFFF));

        /// <summary>"#RRGGBB" or "#AARRGGBB"; anything else throws, as on Android.</summary>
        public static Color ParseColor(string colorString)
        {
            // Color names such as "red" throw in this stub, while Android's ParseColor also
            // accepts a set of named colors.
            if (colorString == null || colorString.Length != 7 && colorString.Length != 9 || colorString[0] != '#'
                || !uint.TryParse(colorString.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var value))
                throw new ArgumentException("Unknown color");
            return new Color(unchecked((int)(colorString.Length == 7 ? value | 0xFF000000 : value)));
        }

        public static explicit operator int(Color color) => color.argb;

        public override string ToString() => "#" + argb.ToString("X8");
    }

    public class Rect : Java.Lang.Object { }

    public class Typeface : Java.Lang.Object { }

    public enum TypefaceStyle { Normal = 0, Bold = 1 }

    public class Bitmap : Java.Lang.Object
    {
        public enum CompressFormat { Jpeg, Png }

        internal Image<Rgba32> Image;
        internal Bitmap(Image<Rgba32> image) { Image = image; }

        public int Width => Image.Width;
        public int Height => Image.Height;

        /// <summary>
        /// The filter argument is ignored here, unlike Android, where it decides whether scaling
        /// uses bilinear filtering.
        /// </summary>
        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter) =>
            new Bitmap(src.Image.Clone(c => c.Resize(dstWidth, dstHeight)));

        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            if (format == CompressFormat.Jpeg) Image.SaveAsJpeg(stream, new JpegEncoder { Quality = quality });
            else Image.SaveAsPng(stream);
            return true;
        }

        public void Recycle() => Image.Dispose();

        public override string ToString() => $"bitmap {Width}x{Height}";
    }

    public static class BitmapFactory
    {
        public class Options : Java.Lang.Object
        {
            public bool InPurgeable { get; set; }
            public bool InJustDecodeBounds { get; set; }
            public int OutWidth { get; set; }
            public int OutHeight { get; set; }
        }

        public static Bitmap DecodeByteArray(byte[] data, int offset, int length) => DecodeByteArray(data, offset, length, null);

        public static Bitmap DecodeByteArray(byte[] data, int offset, int length, Options opts) =>
            DecodeStream(new MemoryStream(data, offset, length), null, opts);

        public static Bitmap DecodeFile(string pathName, Options opts)
        {
            using (var stream = File.OpenRead(pathName))
                return DecodeStream(stream, null, opts);
        }

        public static Task<Bitmap> DecodeFileAsync(string pathName) => Task.Run(() => DecodeFile(pathName, null));

        /// <summary>Decodes the image; with InJustDecodeBounds only its size is read into the options (and null returned).</summary>
        public static Bitmap DecodeStream(Stream stream, Rect outPadding, Options opts)
        {
            if (opts != null && opts.InJustDecodeBounds)
            {
                var info = SixLabors.ImageSharp.Image.Identify(stream);
                opts.OutWidth = info?.Width ?? -1;
                opts.OutHeight = info?.Height ?? -1;
                return null;
            }
            try
            {
                // Only an unknown format gives null in this stub; other ImageSharp decoding
                // failures escape as exceptions, whereas Android's decoder returns null whenever
                // the data can't be decoded.
                return new Bitmap(SixLabors.ImageSharp.Image.Load<Rgba32>(stream));
            }
            catch (UnknownImageFormatException)
            {
                return null;
            }
        }
    }
}
