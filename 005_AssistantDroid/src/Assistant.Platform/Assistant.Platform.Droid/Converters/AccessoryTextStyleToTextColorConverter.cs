/*
 * Picks the accessory text color: white for the badge border style, and the subtitle_color
 * resource for every other style.
 */
using Android.Graphics;
using Assistant.Data.Enums;
using RENRILIO.Converters;
using RENRILIO.UI.Platforms.Droid.Extensions;

namespace Assistant.Droid.Converters
{
    public class AccessoryTextStyleToTextColorConverter
        : GenericConverter<AccessoryTextStyle, Color>
    {
        public AccessoryTextStyleToTextColorConverter()
            : base(Convert)
        {
        }

        private static Color Convert(AccessoryTextStyle textStyle)
        {
            if (textStyle == AccessoryTextStyle.BadgeBorder)
            {
                return Color.White;
            }

            // The resource id is turned into a Color by a RENRILIO extension each time this runs.
            return Resource.Color.subtitle_color.GetColor();
        }
    }
}
