/*
 * Holds the date filter preset chosen for the online orders list.
 */
using Assistant.Data.Enums.Filters;

namespace Assistant.Data.Entities.Documents.Online.Filtering
{
    public class OnlineOrdersFilter
    {
        public DateFilterType OnlineOrdersSelectedDateTime { get; set; }
    }
}
