/*
 * Turns a date filter type into a localized label and into a time range ending at the current
 * time; unlisted enum values throw ArgumentOutOfRangeException in both methods.
 */
using System;
using Assistant.Data;
using Assistant.Data.Enums.Filters;

namespace Assistant.Extensions.Filters;

public static class DateFilterExtensions
{
    public static string ToDateFilterName(this DateFilterType dateFilterType)
    {
        return dateFilterType switch
        {
            DateFilterType.Today => Resources.Strings.DateToday,
            DateFilterType.ThreeDays => Resources.Strings.DateForLastThreeDays,
            DateFilterType.Week => Resources.Strings.DateForLastWeek,
            DateFilterType.Custom => Resources.Strings.DateCustom,
            _ => throw new ArgumentOutOfRangeException(nameof(dateFilterType), dateFilterType, null)
        };
    }

    public static DateTimeOffsetRange GetDateTimeOffsetRange(this DateFilterType dateFilterType, DateTimeOffsetRange customRange)
    {
        switch (dateFilterType)
        {
            case DateFilterType.Today:
                return new DateTimeOffsetRange(DateTimeOffset.Now.StartOfDay(), DateTimeOffset.Now);
            case DateFilterType.ThreeDays:
                // ThreeDays and Week step back 3 and 7 days from StartOfDay of the current time;
                // the start and the end each read DateTimeOffset.Now separately.
                return new DateTimeOffsetRange(DateTimeOffset.Now.StartOfDay().AddDays(-3), DateTimeOffset.Now);
            case DateFilterType.Week:
                return new DateTimeOffsetRange(DateTimeOffset.Now.StartOfDay().AddDays(-7), DateTimeOffset.Now);
            case DateFilterType.Custom:
                // Custom hands back the caller's range unchanged; a null range throws instead.
                return customRange ?? throw new ArgumentOutOfRangeException(nameof(dateFilterType), "Must override logic for Custom date filter type");
            default:
                throw new ArgumentOutOfRangeException();
        }
    }
}
