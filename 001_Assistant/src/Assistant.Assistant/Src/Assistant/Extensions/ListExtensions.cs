/*
 * Adds list removal helpers that report through a bool whether anything was removed.
 */
namespace Assistant.Extensions;

public static class ListExtensions
{
    public static bool RemoveLast<T>(this List<T> list)
    {
        if (list.Count == 0) {
            return false;
        }

        list.RemoveAt(list.Count - 1);

        return true;
    }

    public static bool RemoveBy<T>(this List<T> list, Func<T, bool> predicate)
    {
        var item = list.FirstOrDefault(predicate);
        // Only the first element the predicate accepts is removed.
        return item != null && list.Remove(item);
    }
}
