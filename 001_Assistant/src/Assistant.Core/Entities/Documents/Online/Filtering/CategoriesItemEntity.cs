/*
 * Pairs an order category with the array of pinned filters for that category; the array is stored
 * as passed, not copied.
 */
using Assistant.Data.Enums.OnlineDocuments;

namespace Assistant.Data.Entities.Documents.Online.Filtering
{
    public class CategoriesItemEntity
    {
        public CategoriesItemEntity(OnlineOrderCategory category, PinnedFilterEntity[] pinnedFilters)
        {
            Category = category;
            PinnedFilters = pinnedFilters;
        }

        public OnlineOrderCategory Category { get; }

        public PinnedFilterEntity[] PinnedFilters { get; }
    }
}
