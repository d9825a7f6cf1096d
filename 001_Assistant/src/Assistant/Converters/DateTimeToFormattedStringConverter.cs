/*
 * Formats a nullable date with the format given as converter parameter; a null date becomes an
 * empty string.
 */
using RENRILIO.Converters;
using System;

namespace Assistant.Converters
{
	public class DateTimeToFormattedStringConverter : GenericConverter<DateTime?, string, string>
	{
		public DateTimeToFormattedStringConverter()
			: base(Convert)
		{
		}

		public static string Convert(DateTime? arg, string dateFormat)
		{
			return arg == null ? string.Empty : arg.Value.ToString(dateFormat);
		}
	}
}
