/*
 * True for null or ""; a whitespace-only string such as " " gives false.
 */
namespace RENRILIO.Converters
{
    public class NullOrEmptyConverter : GenericConverter<string, bool>
    {
        public NullOrEmptyConverter()
            : base(Convert)
        {
        }

        private static bool Convert(string value)
            => string.IsNullOrEmpty(value);
    }
}
