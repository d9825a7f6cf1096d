/*
 * Formats dates for requests and computes the start and end of a day.
 */
using System;
using Assistant.Converters;

namespace Assistant.Extensions
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// Converts to UTC first so the trailing Z holds; ToUniversalTime treats a value of
        /// Unspecified kind as local time.
        /// </summary>
        public static string ToRequestFormat(this DateTime dateTime)
        {
            return DateTimeToFormattedStringConverter.Convert(
                dateTime.ToUniversalTime(),
                "yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fff'Z'");
        }

        public static string ToRequestFormat(this DateTime? dateTime)
        {
            return dateTime.HasValue ? ToRequestFormat(dateTime.Value) : string.Empty;
        }

        public static DateTime StartOfDay(this DateTime dateTime)
        {
            // The constructor takes no kind, so the result is Unspecified whatever the input's
            // kind.
            return new(dateTime.Year, dateTime.Month, dateTime.Day, 0, 0, 0);
        }

        public static DateTime EndOfDay(this DateTime dt)
        {
            // Yields 23:59:59 of the same day; the last fraction of that second is excluded.
            return dt.Date.AddDays(1).AddSeconds(-1);
        }

    }
}
