/*
 * Gives badge-bordered accessory text a tinted background drawable and gives every other style no
 * background.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Assistant.Data.Enums;
using RENRILIO.Converters;
using AndroidX.Core.Content.Resources;

namespace Assistant.Droid.Converters
{
    public class AccessoryTextStyleToBackgroundConverter
        : GenericConverter<AccessoryTextStyle, Drawable>
    {
        public AccessoryTextStyleToBackgroundConverter()
            : base(Convert)
        {
        }

        private static Drawable Convert(AccessoryTextStyle textStyle)
        {
            // Only BadgeBorder loads the border drawable from application resources and tints it
            // with the edit_background color. Every other style returns null.
            if (textStyle == AccessoryTextStyle.BadgeBorder)
            {
                var background = ResourcesCompat.GetDrawable(Android.App.Application.Context.Resources, Resource.Drawable.background_badge_border, null);
                background.SetTint(
                    ResourcesCompat.GetColor(Android.App.Application.Context.Resources, Resource.Color.edit_background, null));
                return background;
            }

            return null;
        }
    }
}
