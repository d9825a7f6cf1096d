/*
 * Formats a DateTimeOffset using the binding parameter as the format string, e.g. "yyyy-MM-dd".
 * Without a string parameter, the base handles the error and yields null.
 */
using System;
using MvvmCross.Converters;

namespace RENRILIO.Converters
{
    public class DateTimeOffsetToStringConverter : GenericConverter<DateTimeOffset, string, string>
    {
        public DateTimeOffsetToStringConverter()
            : base(Convert)
        {
        }

        public static string Convert(DateTimeOffset arg, string dateFormat)
            => arg.ToString(dateFormat);
    }
}
