/*
 * ZXing renderer that paints a bit matrix into an ARGB_8888 Android bitmap, using Foreground for
 * set modules and Background for the rest, black on white by default.
 */
using Android.Graphics;
using ZXing;
using ZXing.Common;
using ZXing.Rendering;

namespace Assistant.Droid.Common.Scanner
{
    public class BitmapRenderer : IBarcodeRenderer<Bitmap>
    {
        public Color Foreground { get; set; }
        public Color Background { get; set; }

        public BitmapRenderer()
        {
            Foreground = Color.Black;
            Background = Color.White;
        }

        public Bitmap Render(BitMatrix matrix, BarcodeFormat format, string content)
        {
            // Forwards to the full overload with default EncodingOptions.
            return Render(matrix, format, content, new EncodingOptions());
        }

        public Bitmap Render(BitMatrix matrix, BarcodeFormat format, string content, EncodingOptions options)
        {
            var width = matrix.Width;
            var height = matrix.Height;
            // One int per module, filled row by row, so index y × width + x matches the stride
            // width passed to SetPixels. A 3 × 2 matrix yields six pixels, with (2, 1) at index 5.
            var pixels = new int[width * height];

            var pixelsOffset = 0;

            var fgPixel = Foreground.ToArgb();
            var bgPixel = Background.ToArgb();

            for (var y = 0; y < height; y++)
            {
                for (var x = 0; x < width; x++)
                {
                    pixels[pixelsOffset] = matrix[x, y] ? fgPixel : bgPixel;
                    pixelsOffset++;
                }
            }

            var bitmap = Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb8888);
            bitmap.SetPixels(pixels, 0, width, 0, 0, width, height);

            return bitmap;
        }
    }
}
