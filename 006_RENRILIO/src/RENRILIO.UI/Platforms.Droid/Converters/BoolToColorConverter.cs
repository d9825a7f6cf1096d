/*
 * Picks one of two colors from a bool: true gives the first of the pair, false the second. For
 * example, false with (Green, Red) gives Red.
 */
using Android.Graphics;

using RENRILIO.Converters;

namespace RENRILIO.UI.Platforms.Droid.Converters
{
    public class BoolToColorConverter : GenericConverter<bool, (Color, Color), Color>
    {
        public BoolToColorConverter() : base(Convert)
        {
        }

        public static Color Convert(bool value, (Color, Color) colors)
        {
            if (!value)
                return colors.Item2;

            return colors.Item1;
        }
    }
}
