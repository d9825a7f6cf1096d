/*
 * Sequence helpers: emptiness checks that accept null, a ForEach, index lookup by default
 * equality, and replacing a collection's contents in place.
 */
namespace RENRILIO.Extensions;

public static class EnumerableExtensions
{
    public static bool IsEmpty<T>(this IEnumerable<T> source) => source is null || !source.Any();

    public static bool IsNotEmpty<T>(this IEnumerable<T> source) => !source.IsEmpty();

    public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
    {
        // Iterating over a snapshot lets the action change the source without breaking the
        // enumeration.
        foreach (var item in source.ToList())
        {
            action(item);
        }
    }

    public static int GetPosition<T>(this IEnumerable<T> source, T item)
    {
        var position = 0;
        foreach (var sourceItem in source)
        {
            // The first match wins among duplicates; with no match the method returns -1.
            if (EqualityComparer<T>.Default.Equals(sourceItem, item))
                return position;

            position++;
        }

        return -1;
    }

    public static void ReplaceWith<T>(this ICollection<T> collection, IEnumerable<T> items)
    {
        // Copying first keeps this working when items is built from the collection being cleared;
        // null items just empties the collection.
        var newItems = items?.ToList() ?? new List<T>();
        collection.Clear();

        foreach (var item in newItems)
        {
            collection.Add(item);
        }
    }
}
