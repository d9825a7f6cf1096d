using System.Threading;
using System.Threading.Tasks;
using Assistant.Data.Dtos.Assortment.ScanHistories;
using RENRILIO.Data.Dtos.Paging;

namespace Assistant.Services;

/// <summary>
/// Unlike the manager, every call here requires a token, and page and limit have no defaults.
/// </summary>
public interface IScanHistoryService
{
    /// <summary>
    /// Get user's scanning history.
    /// </summary>
    /// <param name="page">Page index</param>
    /// <param name="limit">Used to set size of search results</param>
    /// <param name="cancellationToken">Token to cancel request</param>
    /// <returns>
    /// Task with <see cref="PaginatedDataDto{FullHistoryProductDto}"/>
    /// </returns>
    Task<PaginatedDataDto<FullHistoryProductDto>> GetScanHistoryAsync(
        int page, 
        int limit, 
        CancellationToken cancellationToken);

    /// <summary>
    /// Send product id to the server for removing from history
    /// </summary>
    /// <param name="itemHistoryId">Server history item id</param>
    /// <param name="cancellationToken">Token to cancel request</param>
    /// <returns>Task</returns>
    Task RemoveProductFromHistoryAsync(long itemHistoryId, CancellationToken cancellationToken);

    /// <summary>
    /// Remove all product from history
    /// </summary>
    /// <param name="cancellationToken">Token to cancel request</param>
    /// <returns>Task</returns>
    Task RemoveAllProductsFromHistoryAsync(CancellationToken cancellationToken);
}
