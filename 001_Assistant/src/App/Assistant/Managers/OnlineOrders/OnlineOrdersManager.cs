/*
 * Exposes the online-order catalogue: barcode search, paged filtered listing, categories and
 * filters, order details, cancel types, goods quantity updates and order status changes. Every
 * service call uses the connectivity cancellation token except the URL-segment call's own
 * arguments. Replies are mapped to entities through the online-order mappers. All four status
 * actions go through one private method. That method traces the request, builds a
 * ChangeOnlineOrderDocumentStatusDto and maps the updated details that come back.
 */
using Assistant.Data.Dtos.Documents.Online;
using Assistant.Data.Dtos.Documents.Online.Details;
using Assistant.Data.Dtos.Documents.Online.Filtering;
using Assistant.Data.Entities.Documents.Online;
using Assistant.Data.Entities.Documents.Online.Details;
using Assistant.Data.Entities.Documents.Online.Filtering;
using Assistant.Data.Enums.OnlineDocuments;
using Assistant.Extensions;
using Assistant.Mappers.OnlineOrders;
using Assistant.Mappers.OnlineOrders.Details;
using Assistant.Services.OnlineOrders;
using RENRILIO.Data.Entities;
using RENRILIO.Data.Mappers;
using RENRILIO.Platform;
using RENRILIO.Reporting;

namespace Assistant.Managers.OnlineOrders;

public class OnlineOrdersManager : IOnlineOrdersManager
{
    private readonly IOnlineOrdersCatalogService _onlineOrdersCatalogService;
    private readonly IConnectivityService _connectivityService;

    public OnlineOrdersManager(IOnlineOrdersCatalogService onlineOrdersCatalogService,
        IConnectivityService connectivityService)
    {
        _onlineOrdersCatalogService = onlineOrdersCatalogService;
        _connectivityService = connectivityService;
    }

    /// <summary>
    /// The attribute's error flag makes any call to this method a compile-time error and points
    /// callers to barcode search.
    /// </summary>
    [Obsolete($"Not allowed for online orders, use {nameof(SearchDocumentByBarcodeAsync)}", true)]
    public Task<OnlineOrderItemDto> SearchDocumentByNumberAsync(string number, int year) => throw new NotImplementedException();

    public async Task<OnlineOrderItemEntity> SearchDocumentByBarcodeAsync(string barcode)
    {
        var result = await _onlineOrdersCatalogService.SearchDocumentAsync(new Data.Dtos.Documents.Catalog.Search.SearchDocumentQueryDto { Barcode = barcode }, _connectivityService.InternetConnectionCancellationToken);
        // A null search reply gives null instead of going through the mapper.
        return result == null ? null : OnlineOrderItemMapper.Map(result);
    }

    /// <summary>
    /// Page defaults to 0 and limit to 20. Filter properties and sort are mapped separately and
    /// combined with the paging values into one query DTO.
    /// </summary>
    public async Task<PaginatedDataEntity<OnlineOrderItemEntity>> GetDocumentsAsync(OnlineOrderFilterEntity filter, int page = 0, int limit = 20)
    {
        var filterQuery = new OnlineOrderFilterDto(OnlineOrderCategoriesMapper.Map(filter.FilterProperties), OnlineOrderCategoriesMapper.Map(filter.Sort), new(page, limit));

        // The paginated reply is wrapped as entity data, with each item converted by
        // OnlineOrderItemMapper.Map.
        return PaginatedDataMapper.ToPaginatedData(await _onlineOrdersCatalogService.FilterDocumentsAsync(filterQuery, _connectivityService.InternetConnectionCancellationToken), OnlineOrderItemMapper.Map);
    }

    public async Task<IList<OnlineOrderCategoryEntity>> GetOnlineOrdersCategoriesAsync()
    {
        var result = await _onlineOrdersCatalogService.GetOnlineOrdersCategoriesAsync(_connectivityService.InternetConnectionCancellationToken);

        return OnlineOrderCategoriesMapper.Map(result);
    }

    public async Task<OnlineOrderFiltersEntity> GetOnlineOrdersFiltersAsync()
    {
        var result = await _onlineOrdersCatalogService.GetOnlineOrdersFiltersAsync(_connectivityService.InternetConnectionCancellationToken);

        // Filters and categories from the single reply are mapped separately into the resulting
        // entity.
        return new(OnlineOrderCategoriesMapper.Map(result.Filters), OnlineOrderCategoriesMapper.Map(result.Categories));
    }

    public async Task<OnlineOrderDetailsEntity> GetOnlineOrderDetailsAsync(long orderId)
    {
        var result = await _onlineOrdersCatalogService.GetOnlineOrderDetails(orderId, _connectivityService.InternetConnectionCancellationToken);
        return OnlineOrderItemMapper.Map(result);
    }

    /// <summary>
    /// Each action sets a fixed target status. Take work moves the order to InProgress and cancel
    /// returns it to New; both let the caller choose whether goods selection is cleared. The two
    /// completions never clear it, and only CompletedNotPassed carries placement goods.
    /// </summary>
    public Task<OnlineOrderDetailsEntity> GetToWorkAsync(long documentId, long employeeId, string comment, bool shouldClearSelection = false) => ChangeDocumentStateAsync(documentId, employeeId, OnlineOrderDocumentStatus.InProgress, comment, shouldClearSelection);
    public Task<OnlineOrderDetailsEntity> CancelProcessingAsync(long documentId, long employeeId, string comment, bool clearGoodsSelection) => ChangeDocumentStateAsync(documentId, employeeId, OnlineOrderDocumentStatus.New, comment, clearGoodsSelection);
    public Task<OnlineOrderDetailsEntity> CompleteNotPassedProcessingAsync(long documentId, long employeeId, string comment, List<VStorePlacementGoodDto> placementGoods = null) => ChangeDocumentStateAsync(documentId, employeeId, OnlineOrderDocumentStatus.CompletedNotPassed, comment, false, placementGoods);
    public Task<OnlineOrderDetailsEntity> CompleteProcessingAsync(long documentId, long employeeId, string comment) => ChangeDocumentStateAsync(documentId, employeeId, OnlineOrderDocumentStatus.Completed, comment, false);

    public async Task<OnlineOrderDetailsEntity> UpdateOnlineOrderGoodQuantity(long orderId, OnlineOrderGoodEntity goodEntity)
    {
        var updateQuantityDto = OnlineOrderGoodEntityMapper.MapToUpdateQuantityDto(goodEntity);

        // The product id comes from the good entity, and the quantity change from the mapped DTO.
        var result = await _onlineOrdersCatalogService.UpdateOnlineOrderGoodQuantity(orderId, goodEntity.ProductId, updateQuantityDto, _connectivityService.InternetConnectionCancellationToken);

        return OnlineOrderItemMapper.Map(result);
    }

    public async Task<List<CancelTypeEntity>> GetOnlineOrderCancelTypes()
    {
        var result = await _onlineOrdersCatalogService.GetOnlineOrderCancelTypes(_connectivityService.InternetConnectionCancellationToken);

        return OnlineOrderItemMapper.Map(result);
    }

    public Task<string> GetAssignedEmployeesListUrlSegmentAsync(long? employeeId = default) =>
        _onlineOrdersCatalogService.GetAssignedEmployeesListUrlSegmentAsync(employeeId,
            _connectivityService.InternetConnectionCancellationToken);

    /// <summary>
    /// Every status change, including its comment, is traced before the request is sent. The reply
    /// is the order's refreshed details.
    /// </summary>
    private async Task<OnlineOrderDetailsEntity> ChangeDocumentStateAsync(long documentId,
        long employeeId, OnlineOrderDocumentStatus status, string comment, bool clearGoodsSelection, List<VStorePlacementGoodDto> placementGoods = null)
    {
        RenrilioLogger.Trace<OnlineOrdersManager>(new (string, string)[]
        {
            (nameof(documentId), documentId.ToString()),
            (nameof(employeeId), employeeId.ToString()),
            (nameof(status), status.GetDescription()),
            (nameof(comment), comment)
        });
        
        var request = new ChangeOnlineOrderDocumentStatusDto
        {
            Status = status,
            EmployeeId = employeeId,
            Comment = comment,
            ClearGoodsSelection = clearGoodsSelection,
            PlacementGoods = placementGoods
        };

        var result = await _onlineOrdersCatalogService.ChangeDocumentStatusAsync(documentId, request, _connectivityService.InternetConnectionCancellationToken);
        return OnlineOrderItemMapper.Map(result);
    }
}
