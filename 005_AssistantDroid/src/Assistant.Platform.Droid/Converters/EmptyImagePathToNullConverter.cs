/*
 * Turns a string that the IsEmpty extension reports as empty into null, and passes every other
 * image path through unchanged.
 */
using RENRILIO.Converters;
using RENRILIO.Extensions;

namespace Assistant.Droid.Converters
{
    public class EmptyImagePathToNullConverter
        : GenericConverter<string, string>
    {
        public EmptyImagePathToNullConverter()
            : base(Convert)
        {
        }

        private static string Convert(string arg)
        {
            return arg.IsEmpty() ? null : arg;
        }
    }
}
