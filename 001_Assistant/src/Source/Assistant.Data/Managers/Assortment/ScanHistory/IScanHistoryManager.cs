using Assistant.Data.Entities.Assortment.ScanHistories;
using System.Collections.Generic;
using RENRILIO.Data.Entities;
using System.Threading.Tasks;

namespace Assistant.Managers
{
    /// <summary>
    /// Page defaults to 1 here, while the document managers default to page 0. Check which base the
    /// backing service expects before changing either default.
    /// </summary>
    public interface IScanHistoryManager
    {
        /// <summary>
        /// Returns user's scanning history.
        /// </summary>
        /// <param name="page">Page index</param>
        /// <param name="limit">Used to set size of search results</param>
        /// <returns>User's scanning history as collection plus pagination data</returns>
        Task<PaginatedDataEntity<HistoryProductEntity>> GetScanHistoryAsync(int page = 1, int limit = 20);

        /// <summary>
        /// Remove product from History
        /// </summary>
        /// <returns>Task</returns>
        Task RemoveProductFromHistoryAsync(long itemHistoryId);

        /// <summary>
        /// Remove all products from History
        /// </summary>
        /// <returns>Task</returns>
        Task RemoveAllProductsFromHistoryAsync();

        /// <summary>
        /// Remove specified items from history with given history ids
        /// </summary>
        /// <param name="historyIds">History ids to remove</param>
        /// <returns>Task</returns>
        Task RemoveItemsAsync(IEnumerable<long> historyIds);
    }
}
