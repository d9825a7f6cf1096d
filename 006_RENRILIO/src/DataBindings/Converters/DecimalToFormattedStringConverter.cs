/*
 * Formats a decimal with a format and thousands separator supplied by the binding, taking every
 * other setting from the current culture.
 */
using System.Globalization;

namespace RENRILIO.Converters
{
    public class DecimalToFormattedStringConverter : GenericConverter<decimal, (string format, string separator), string>
    {
        public DecimalToFormattedStringConverter()
            : base(Convert)
        {
        }

        public static string Convert(decimal arg, (string format, string separator) config)
        {
            // Cloned because the current culture's NumberFormatInfo is shared and may be
            // read-only. For example, 1234567.5 with ("N2", " ") gives "1 234 567.50" where the
            // culture's decimal separator is '.'.
            var clonedNumberFormat = (NumberFormatInfo)CultureInfo.CurrentCulture.NumberFormat.Clone();
            clonedNumberFormat.NumberGroupSeparator = config.separator;

            var result = arg.ToString(config.format, clonedNumberFormat);
            return result;
        }
    }
}
