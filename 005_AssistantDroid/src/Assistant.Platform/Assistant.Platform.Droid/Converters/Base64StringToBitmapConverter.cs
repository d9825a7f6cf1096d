/*
 * Decodes a Base64 string into an Android Bitmap.
 */
using System;
using Android.Graphics;
using Android.Util;
using RENRILIO.Converters;

namespace Assistant.Droid.Converters
{
    public class Base64StringToBitmapConverter
        : GenericConverter<string, Bitmap>
    {
        public Base64StringToBitmapConverter()
            : base(Convert)
        {
        }

        private static Bitmap Convert(string base64String)
        {
            // The null check covers a missing decode result. BitmapFactory also returns null when
            // the bytes are not an image it can read, so null can come from either step.
            byte[] bytes = Base64.Decode(base64String, Base64Flags.Default);

            if (bytes == null)
            {
                return null;
            }

            Bitmap imageBitmap = BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length);
            return imageBitmap;
        }
    }
}
