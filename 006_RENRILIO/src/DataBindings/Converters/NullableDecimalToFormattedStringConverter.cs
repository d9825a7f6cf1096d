/*
 * Formats an optional decimal like DecimalToFormattedStringConverter, but returns the configured
 * placeholder for null. For example, ("N2", ",", "-") turns null into "-".
 */
namespace RENRILIO.Converters
{
    public class NullableDecimalToFormattedStringConverter : GenericConverter<decimal?, (string format, string separator, string nullValue), string>
    {
        public NullableDecimalToFormattedStringConverter()
            : base(Convert)
        {
        }

        public static string Convert(decimal? arg, (string format, string separator, string nullValue) config)
        {
            if (!arg.HasValue)
                return config.nullValue;

            var result = DecimalToFormattedStringConverter.Convert((decimal)arg, (config.format, config.separator));
            return result;
        }
    }
}
