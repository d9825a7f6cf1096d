/*
 * Holds the available filters, typed as the base FilterItemEntity, together with the category
 * entries and their pinned filters.
 */
namespace Assistant.Data.Entities.Documents.Online.Filtering
{
    public class OnlineOrderFiltersEntity
    {
        public OnlineOrderFiltersEntity(FilterItemEntity[] filters, CategoriesItemEntity[] categories)
        {
            Filters = filters;
            Categories = categories;
        }

        public FilterItemEntity[] Filters { get; }

        public CategoriesItemEntity[] Categories { get; }
    }
}
