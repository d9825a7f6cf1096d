/*
 * Maps any enum value to an Android ARGB integer through the project's GetColor extension, and
 * uses white when that extension has no color for the value.
 */
using Android.Content.Res;
using Android.Graphics;
using Assistant.Extensions;
using RENRILIO.Converters;
using System;
using Xamarin.Essentials;
using Colors = Android.Graphics.Color;

namespace Assistant.Droid.Converters
{
    public class EnumToIntColorConverter
        : GenericConverter<Enum, int>
    {
        public EnumToIntColorConverter()
            : base(Convert)
        {
        }

        public static int Convert(Enum value)
        {
            var colorResult = value.GetColor();

            // A null result means no color is defined for this enum value, so the white default
            // applies instead of an exception.
            if (colorResult == null)
            {
                return Colors.White.ToArgb();
            }

            return colorResult.Value.ToArgb();
        }
    }
}
