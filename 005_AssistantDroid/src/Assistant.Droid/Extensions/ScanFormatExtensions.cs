using Assistant.Data.Enums.Scanner;
using Xamarin.Google.MLKit.Vision.Barcode.Common;

namespace Assistant.Droid.Extensions
{
    public static class ScanFormatExtensions
    {
        /// <summary>
        /// The app's scan format of an ML Kit barcode format (Barcode.Format*).
        /// </summary>
        public static ScanFormat ToScanFormat(this int barcodeFormat)
        {
            return barcodeFormat switch
            {
                Barcode.FormatQrCode => ScanFormat.QR,
                Barcode.FormatEan13 => ScanFormat.Ean13,
                _ => ScanFormat.Unknown
            };
        }
    }
}
