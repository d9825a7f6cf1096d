/*
 * Maps popup option types to their icon drawable ids.
 */
using Assistant.Data.Enums;
using RENRILIO.Converters;

namespace Assistant.Droid.Converters
{
    public class OptionTypeToImageResIdConverter
        : GenericConverter<OptionType, int>
    {
        public OptionTypeToImageResIdConverter()
            : base(Convert)
        {
        }

        private static int Convert(OptionType optionType)
        {
            // Twelve option types have icons, and BarcodePrinting is the only one taken from the
            // ic_action set rather than the ic_popup set. Any other value returns -1, so callers
            // must check for it before loading an image.
            return optionType switch
            {
                OptionType.Subtraction => Resource.Drawable.ic_popup_remove,
                OptionType.Addition => Resource.Drawable.ic_popup_add,
                OptionType.Multiplication => Resource.Drawable.ic_popup_multiply,
                OptionType.Discount => Resource.Drawable.ic_popup_discount,
                OptionType.Settings => Resource.Drawable.ic_popup_settings,
                OptionType.NumericalDivision => Resource.Drawable.ic_popup_divide,
                OptionType.BarcodePrinting => Resource.Drawable.ic_action_print_barcode,
                OptionType.FilterList => Resource.Drawable.ic_popup_filter,
                OptionType.DeleteGoodItem => Resource.Drawable.ic_popup_trash,
                OptionType.Option => Resource.Drawable.ic_popup_option,
                OptionType.CopyTo => Resource.Drawable.ic_popup_copyto,
                OptionType.CopyFrom => Resource.Drawable.ic_popup_copyfrom,
                _ => -1,
            };
        }
    }
}
