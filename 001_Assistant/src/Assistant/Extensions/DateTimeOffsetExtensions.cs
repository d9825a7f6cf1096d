/*
 * Formats a timestamp in local time and finds day bounds that keep the value's original offset.
 */
using System;
using RENRILIO.Extensions;

namespace Assistant.Extensions
{
    public static class DateTimeOffsetExtensions
    {
        /// <summary>
        /// Output is "dd.MM.yyyy", a space, then the "HH:mm" time, which is passed through
        /// WrapWithSeparator('%') unless wrapWithSeparator is false.
        /// </summary>
        public static string GetFormattedCreationDate(this DateTimeOffset dateTimeOffset, bool wrapWithSeparator = true)
        {
            var localDateTime = dateTimeOffset.ToLocalTime();

            var timeString = localDateTime.ToString("HH:mm");

            if (wrapWithSeparator)
                timeString = timeString.WrapWithSeparator('%');

            return $"{localDateTime.ToString("dd.MM.yyyy")} {timeString}";
        }

        public static DateTimeOffset StartOfDay(this DateTimeOffset offset)
        {
            // Uses the clock time at the value's own offset, so 15:30 at +03:00 becomes 00:00 at
            // +03:00. The Unspecified-kind result lets the constructor accept any offset.
            var dateTimeValue = offset.DateTime;
            return new DateTimeOffset(dateTimeValue.StartOfDay(), offset.Offset);
        }

        public static DateTimeOffset EndOfDay(this DateTimeOffset offset)
        {
            var dateTimeValue = offset.DateTime;
            return new DateTimeOffset(dateTimeValue.EndOfDay(), offset.Offset);
        }
    }
}
