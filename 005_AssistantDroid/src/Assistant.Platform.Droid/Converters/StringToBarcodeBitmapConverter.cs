/*
 * Renders a barcode string as an Android Bitmap through ZXing, supplying the platform image step
 * to a shared string-to-barcode converter base.
 */
using Android.Graphics;
using Assistant.Converters;
using Assistant.Droid.Common.Scanner;
using RENRILIO.UI.Platforms.Droid.Extensions;
using ZXing;
using ZXing.Rendering;

namespace Assistant.Droid.Converters
{
    public class StringToBarcodeBitmapConverter
        : StringToBarcodeImageConverter<Bitmap>
    {
        protected override Bitmap ConvertToImage(string barcode, int imageSize)
        {
            return GetBarcodeWriter(imageSize).Write(barcode);
        }

        /// <summary>
        /// Builds a fresh writer for every conversion. The base SetupBarcodeWriter applies its
        /// settings for the requested size, and BitmapRenderer draws black modules on the
        /// barcode_background resource color.
        /// </summary>
        private BarcodeWriter<Bitmap> GetBarcodeWriter(int imageSize)
        {
            var writer = new BarcodeWriter<Bitmap>();

            SetupBarcodeWriter(writer, imageSize);

            writer.Renderer = new BitmapRenderer
            {
                Background = Resource.Color.barcode_background.GetColor()
            };
            return writer;
        }
    }
}
