/*
 * Paged scan history of products, with removal of several history entries by id in one call.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Assistant.Data.Entities.Assortment.ScanHistories;
using Assistant.Facades.Pagination;

namespace Assistant.Facades
{
    public interface IScanHistoryFacade : IPaginatedItemsFacade<HistoryProductEntity>
    {
        Task RemoveItemsAsync(IEnumerable<long> historyIds);
    }
}
