/*
 * Wraps the scan history service for reading pages of scanned products and deleting history
 * entries. Each method logs the call and passes the connectivity service's internet cancellation
 * token to every service call. Pages arrive as paginated DTOs and are converted entry by entry
 * into HistoryProductEntity objects. The removal methods return only completion.
 */
using Assistant.Data.Dtos.Assortment.ScanHistories;
using Assistant.Data.Entities.Assortment.ScanHistories;
using Assistant.Services;
using RENRILIO.Data.Dtos.Paging;
using RENRILIO.Data.Entities;
using RENRILIO.Data.Mappers;
using RENRILIO.Platform;
using RENRILIO.Reporting;

namespace Assistant.Managers;

public class ScanHistoryManager : IScanHistoryManager
{
    private readonly IScanHistoryService scanHistoryService;
    private readonly IConnectivityService connectivityService;

    public ScanHistoryManager(IScanHistoryService scanHistoryService, IConnectivityService connectivityService)
    {
        this.scanHistoryService = scanHistoryService;
        this.connectivityService = connectivityService;
    }

    public async Task<PaginatedDataEntity<HistoryProductEntity>> GetScanHistoryAsync(int page = 0, int limit = 20)
    {
        RenrilioLogger.Trace<ScanHistoryManager>();

        // The page is shifted by one before it reaches the service, so page 0 is sent as 1 and
        // page 2 as 3. The limit is passed through unchanged.
        var skip = page + 1;
        PaginatedDataDto<FullHistoryProductDto>? paginatedData = await scanHistoryService.GetScanHistoryAsync(skip, limit, connectivityService.InternetConnectionCancellationToken);

        // The conversion is applied to each DTO in the page, so the paging data stays with the
        // converted HistoryProductEntity list.
        return paginatedData
                     .ToPaginatedData(dto => new HistoryProductEntity(dto));
    }

    public async Task RemoveProductFromHistoryAsync(long itemHistoryId)
    {
        RenrilioLogger.Trace<ScanHistoryManager>((nameof(itemHistoryId), itemHistoryId.ToString()));

        await scanHistoryService.RemoveProductFromHistoryAsync(itemHistoryId,
                                                               connectivityService.InternetConnectionCancellationToken);
    }

    public async Task RemoveAllProductsFromHistoryAsync()
    {
        RenrilioLogger.Trace<ScanHistoryManager>();

        await scanHistoryService.RemoveAllProductsFromHistoryAsync(connectivityService.InternetConnectionCancellationToken);
    }

    public async Task RemoveItemsAsync(IEnumerable<long> historyIds)
    {
        RenrilioLogger.Trace<ScanHistoryManager>();
        // All deletions start at once, not one after another. An empty historyIds completes at
        // once. If any deletion fails, the awaited Task.WhenAll throws only after every task has
        // finished, so other entries may already be gone.
        await Task.WhenAll(historyIds
                               .Select(id => scanHistoryService
                                         .RemoveProductFromHistoryAsync(id,
                                                                        connectivityService
                                                                            .InternetConnectionCancellationToken)));
    }
}
