/*
 * Shortcuts for null checks and equality, plus reflection helpers: a readable dump of public
 * instance properties and a check for whether an object's type implements any constructed form of
 * a generic interface.
 */
using System.Reflection;

namespace RENRILIO.Extensions;

public static class ObjectExtensions
{
    public static T ThrowIfNull<T>(this T value, string name)
        => value ?? throw new ArgumentNullException(name);

    public static bool IsNotNull(this object value) => value is not null;

    public static bool NotEquals<T>(this T value, T other) => !EqualityComparer<T>.Default.Equals(value, other);

    /// <summary>
    /// For a null value the function is never called and default(TResult) is returned.
    /// </summary>
    public static TResult IfNotNull<T, TResult>(this T value, Func<T, TResult> func)
        => value is null ? default : func(value);

    public static string GetPropertiesValues(this object value)
    {
        if (value is null)
            return string.Empty;

        // Indexers are skipped because GetValue without index arguments throws for them; an
        // exception from any other getter propagates.
        var properties = value.GetType()
            .GetProperties(BindingFlags.Public | BindingFlags.Instance)
            .Where(property => property.CanRead && property.GetIndexParameters().Length == 0)
            .Select(property => $"{property.Name}: {property.GetValue(value)}");

        // Entries are joined by a comma, a newline and a space.
        return string.Join(", \n ", properties);
    }

    /// <summary>
    /// Matches constructed forms, e.g. a List&lt;int&gt; passes for IEnumerable&lt;&gt; because it
    /// implements IEnumerable&lt;int&gt;.
    /// </summary>
    public static bool CheckIsGenericInterfaceDefinition(this object value, Type genericInterfaceDefinition)
        => value is not null && value.GetType()
            .GetInterfaces()
            .Any(type => type.IsGenericType && type.GetGenericTypeDefinition() == genericInterfaceDefinition);
}
