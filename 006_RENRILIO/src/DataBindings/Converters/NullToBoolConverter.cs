/*
 * True when the bound value is non-null and false for null; the inverted converter reuses this.
 */
namespace RENRILIO.Converters
{
    public class NullToBoolConverter : GenericConverter<object, bool>
    {
        public NullToBoolConverter()
            :base(Convert)
        {
        }

        public static bool Convert(object arg)
            => arg != null;
    }
}
