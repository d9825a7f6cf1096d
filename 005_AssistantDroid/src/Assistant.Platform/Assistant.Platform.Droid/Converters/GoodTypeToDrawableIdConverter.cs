/*
 * Chooses a list icon for a good from its type.
 */
using Assistant.Data.Enums;
using RENRILIO.Converters;

namespace Assistant.Droid.Converters
{
    public class GoodTypeToDrawableIdConverter
        : GenericConverter<GoodType, int>
    {
        public GoodTypeToDrawableIdConverter()
            : base(Convert)
        {
        }

        public static int Convert(GoodType goodType)
        {
            // Service, Deposit and Certificate have their own icons. Every other type, including
            // values outside the named members, falls back to the generic item icon, so this never
            // throws.
            return goodType switch
            {
                GoodType.Service => Resource.Drawable.ic_good_service,
                GoodType.Deposit => Resource.Drawable.ic_good_deposit,
                GoodType.Certificate => Resource.Drawable.ic_good_certificate,
                _ => Resource.Drawable.ic_good_item,
            };
        }
    }
}
