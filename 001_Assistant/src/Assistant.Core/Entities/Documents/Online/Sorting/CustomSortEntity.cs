/*
 * Holds an online order sort: SortBy may be null, while Direction is a non-nullable SortOrder and
 * always holds a value.
 */
using Assistant.Data.Enums.Catalog;
using Assistant.Data.Enums.OnlineOrders;

namespace Assistant.Data.Entities.Documents.Online.Sorting
{
    public class CustomSortEntity
    {
        public CustomSortEntity(OnlineOrderSortBy? sortBy, SortOrder direction)
        {
            SortBy = sortBy;
            Direction = direction;
        }

        public OnlineOrderSortBy? SortBy { get; }

        public SortOrder Direction { get; }
    }
}
