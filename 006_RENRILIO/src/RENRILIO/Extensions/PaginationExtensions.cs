using RENRILIO.Data.Entities;

namespace RENRILIO.Extensions;

public static class PaginationExtensions
{
    /// <summary>
    /// Takes the page <paramref name="page"/> (0-based) of <paramref name="limit"/> items from the items already loaded.
    /// </summary>
    public static PaginatedDataEntity<T> ToPaginatedData<T>(this IEnumerable<T> items, int page, int limit, int? totalCount)
    {
        var loadedItems = items?.ToList() ?? new List<T>();
        var count = totalCount ?? loadedItems.Count;
        var totalPages = limit > 0 ? (int)Math.Ceiling(count / (double)limit) : 0;
        var pageItems = limit > 0 ? loadedItems.Skip(page * limit).Take(limit).ToList() : loadedItems;

        return new PaginatedDataEntity<T>(page, totalPages, count, page > 0, (page + 1) * limit < count, pageItems);
    }
}
