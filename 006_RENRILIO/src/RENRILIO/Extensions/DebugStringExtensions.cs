/*
 * Formats name-value tuples and key-value pairs as parenthesised, comma-separated "name: value"
 * text for logging; a null sequence gives "()".
 */
namespace RENRILIO.Extensions;

public static class DebugStringExtensions
{
    public static string ToDebugString(this (string Name, string Value) parameter)
        => $"({parameter.Name}: {parameter.Value})";

    /// <summary>
    /// Example: ("id","5") and ("q","x") give "(id: 5, q: x)". An empty sequence also gives "()",
    /// because joining nothing leaves an empty string.
    /// </summary>
    public static string ToDebugString(this IEnumerable<(string Name, string Value)> parameters)
        => parameters is null
            ? "()"
            : $"({string.Join(", ", parameters.Select(parameter => $"{parameter.Name}: {parameter.Value}"))})";

    public static string ToDebugString<TKey, TValue>(this IEnumerable<KeyValuePair<TKey, TValue>> dictionary)
        => dictionary is null
            ? "()"
            : $"({string.Join(", ", dictionary.Select(pair => $"{pair.Key}: {pair.Value}"))})";
}
