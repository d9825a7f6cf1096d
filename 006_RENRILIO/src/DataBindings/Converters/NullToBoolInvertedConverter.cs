/*
 * Negates NullToBoolConverter.Convert, so null gives true and any object gives false.
 */
namespace RENRILIO.Converters
{
    public class NullToBoolInvertedConverter : GenericConverter<object, bool>
    {
        public NullToBoolInvertedConverter()
            : base(Convert)
        {
        }

        public static bool Convert(object arg)
            => !NullToBoolConverter.Convert(arg);
    }
}
