/*
 * Small formatting helpers: an invariant date string with a fixed pattern, a rounded percentage,
 * and a check for the error and critical log levels.
 */
using System.Globalization;
using Microsoft.Extensions.Logging;

namespace RENRILIO.Extensions;

public static class FormattingExtensions
{
    public static string ToUkrainianString(this DateTimeOffset dateTimeOffset)
        => dateTimeOffset.ToString("dd.MM.yyyy HH-mm-ss", CultureInfo.InvariantCulture);

    /// <summary>
    /// A total of zero or less gives 0; otherwise the result is rounded, e.g. 1 of 3 gives 33 and 2
    /// of 3 gives 67.
    /// </summary>
    public static ushort CalculatePercentage(this double value, double total)
        => total <= 0 ? (ushort)0 : (ushort)Math.Round(value / total * 100);

    public static bool IsImportant(this LogLevel logLevel)
        => logLevel is LogLevel.Error or LogLevel.Critical;
}
