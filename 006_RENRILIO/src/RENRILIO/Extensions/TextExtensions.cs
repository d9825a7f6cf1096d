/*
 * String helpers for emptiness tests, separator wrapping, first-letter capitalizing,
 * case-insensitive enum parsing and finding separator-delimited ranges. Each method is stateless
 * and independent, and GetTextRanges reports positions in the text as it reads once every
 * separator is removed.
 */
using System.Globalization;
using RENRILIO.Data;

namespace RENRILIO.Extensions;

public static class TextExtensions
{
    public static bool IsEmpty(this string value) => string.IsNullOrEmpty(value);

    public static bool IsNotEmpty(this string value) => !string.IsNullOrEmpty(value);

    public static bool NotNullNorEmpty(this string value) => !string.IsNullOrEmpty(value);

    public static bool IsNullOrEmpty(this string value) => string.IsNullOrEmpty(value);

    public static string WrapWithSeparator(this string value, char separator = TextRange.Separator)
        => $"{separator}{value}{separator}";

    public static string CapitalizeFirstChar(this string value)
        => string.IsNullOrEmpty(value)
            ? value
            : char.ToUpper(value[0], CultureInfo.CurrentCulture) + value.Substring(1);

    /// <summary>
    /// Parsing ignores case, and text that does not parse, null included, gives default(T), the
    /// enum's zero value.
    /// </summary>
    public static T ToEnum<T>(this string value)
        where T : struct, Enum
        => Enum.TryParse(value, true, out T result) ? result : default;

    /// <summary>
    /// Finds the ranges wrapped with <paramref name="separator"/> pairs, as positions in the text
    /// the separators are removed from.
    /// </summary>
    public static IList<TextRange> GetTextRanges(this string text, char separator = TextRange.Separator)
    {
        var textRanges = new List<TextRange>();
        if (string.IsNullOrEmpty(text))
            return textRanges;

        TextRange openedRange = null;
        // Each separator already passed shifts every later position left by one.
        var removedSeparatorsCount = 0;

        for (var index = 0; index < text.Length; index++)
        {
            if (text[index] != separator)
                continue;

            // For "a*bc*d" with '*', the first '*' at index 1 opens a range at 1, and the second
            // '*' at index 4, minus the one separator removed, closes it at 3, covering "bc" in
            // "abcd".
            var position = index - removedSeparatorsCount;
            removedSeparatorsCount++;

            // A last separator with no partner leaves its range open, and that range is never
            // added.
            if (openedRange is null)
            {
                openedRange = new TextRange { Start = position };
                continue;
            }

            openedRange.End = position;
            textRanges.Add(openedRange);
            openedRange = null;
        }

        return textRanges;
    }
}
