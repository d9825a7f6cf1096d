/*
 * Yields true when the bound value equals the binding parameter by Equals. A null value makes the
 * call throw, and the base turns that into false.
 */
namespace RENRILIO.Converters
{
    public class IsEqualConverter<TParameter> : GenericConverter<TParameter, TParameter, bool>
    {
        public IsEqualConverter()
            :base(Convert)
        {
        }

        private static bool Convert(TParameter arg, TParameter argParameter) 
            => arg.Equals(argParameter);
    }
}
