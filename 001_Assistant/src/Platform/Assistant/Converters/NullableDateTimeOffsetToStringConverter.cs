/*
 * Formats a nullable DateTimeOffset with the format given as converter parameter; a null value
 * becomes an empty string.
 */
using System;
using RENRILIO.Converters;

namespace Assistant.Converters
{
	public class NullableDateTimeOffsetToStringConverter : GenericConverter<DateTimeOffset?, string, string>
	{
		public NullableDateTimeOffsetToStringConverter()
			: base(Convert)
		{
		}

		public static string Convert(DateTimeOffset? arg, string dateFormat)
		{
			return arg == null ? string.Empty : arg.Value.ToString(dateFormat);
		}
	}
}
