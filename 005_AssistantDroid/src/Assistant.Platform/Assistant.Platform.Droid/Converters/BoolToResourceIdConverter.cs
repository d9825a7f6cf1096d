/*
 * Selects between two resource ids passed as a tuple parameter: the first when the value is true,
 * the second otherwise. Convert is public so it can also be called directly.
 */
using RENRILIO.Converters;

namespace Assistant.Droid.Converters
{
    public class BoolToResourceIdConverter
        : GenericConverter<bool, (int onTrueValue, int onFalseValue), int>
    {
        public BoolToResourceIdConverter()
            : base(Convert)
        {
        }

        public static int Convert(bool value, (int onTrueValue, int onFalseValue) resources)
        {
            return value ? resources.onTrueValue : resources.onFalseValue;
        }
    }
}
