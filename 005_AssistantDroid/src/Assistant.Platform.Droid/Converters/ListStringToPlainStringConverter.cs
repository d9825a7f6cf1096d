/*
 * Flattens a list of strings into one plain string with each entry on its own line.
 */
using System.Collections.Generic;
using System.Text;
using RENRILIO.Converters;

namespace Assistant.Droid.Converters
{
    public class ListStringToPlainStringConverter 
        : GenericConverter<IList<string>, string>
    {
        public ListStringToPlainStringConverter()
            : base(Convert)
        {
        }

        private static string Convert(IList<string> documents)
        {
            var builder = new StringBuilder();

            // AppendLine follows every entry, so ["a", "b"] becomes "a", newline, "b", newline,
            // and an empty list gives an empty string.
            foreach (var document in documents)
            {
                builder.AppendLine(document);
            }

            return builder.ToString();
        }
    }
}
