/*
 * Formats a decimal like DecimalToFormattedStringConverter, except that zero returns the
 * configured zeroValue. Because decimal equality ignores scale, 0.00 also counts as zero.
 */
namespace RENRILIO.Converters
{
    public class ZeroDecimalToFormattedStringConverter : GenericConverter<decimal, (string format, string separator, string zeroValue), string>
    {
        public ZeroDecimalToFormattedStringConverter()
            : base(Convert)
        {
        }

        public static string Convert(decimal arg, (string format, string separator, string zeroValue) config)
        {
            if (arg != decimal.Zero)
                return DecimalToFormattedStringConverter.Convert(arg, (config.format, config.separator));

            return config.zeroValue;
        }
    }
}
