/*
 * Turns a string into true when it is neither null nor empty.
 */
using RENRILIO.Converters;

namespace Assistant.Converters
{
	public class StringToBoolConverter : GenericConverter<string, bool>
	{
		public StringToBoolConverter()
			: base(Convert)
		{
		}

		public static bool Convert(string value)
		{
			return !string.IsNullOrEmpty(value);
		}
	}
}
