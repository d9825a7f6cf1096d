/*
 * Immutable page of results that fixes, in its constructor, the page index, page count, total
 * count, previous/next flags and items. Two factories build either an empty page or a page that
 * keeps another page's metadata with new items.
 */
using System.Collections.Generic;
using System.Linq;

namespace RENRILIO.Data.Entities
{
    public class PaginatedDataEntity<T>
    {
        public PaginatedDataEntity(int pageIndex, int totalPages, int totalCount, bool hasPreviousPage, bool hasNexPage, IEnumerable<T> items)
        {
            this.PageIndex = pageIndex;
            this.TotalPages = totalPages;
            this.TotalCount = totalCount;
            this.HasPreviousPage = hasPreviousPage;
            this.HasNextPage = hasNexPage;
            this.Items = items;
        }

        public int PageIndex { get; }

        public int TotalPages { get; }

        public int TotalCount { get; }

        public bool HasPreviousPage { get; }

        public bool HasNextPage { get; }

        public IEnumerable<T> Items { get; }

        public static PaginatedDataEntity<T> Empty()
        {
            // Counts are zero and both flags are false, and Items is a non-null empty sequence, so
            // callers can enumerate it without a null check.
            return new PaginatedDataEntity<T>(0, 0, 0, false, false, Enumerable.Empty<T>());
        }

        /// <summary>
        /// Only the five metadata values are copied, and the source page's items are dropped for
        /// the given sequence. For example, page 2 of 5 with 40 items in total keeps those numbers
        /// whatever items are passed.
        /// </summary>
        public static PaginatedDataEntity<T> CopyFrom<TSource>(PaginatedDataEntity<TSource> paginatedDataEntity, IEnumerable<T> items)
        {
            var newPaginatedData = new PaginatedDataEntity<T>(paginatedDataEntity.PageIndex,
                paginatedDataEntity.TotalPages,
                paginatedDataEntity.TotalCount,
                paginatedDataEntity.HasPreviousPage,
                paginatedDataEntity.HasNextPage,
                items);

            return newPaginatedData;
        }
    }
}
