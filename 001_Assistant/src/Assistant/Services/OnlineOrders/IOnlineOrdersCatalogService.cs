/*
 * Extends the base document catalog service for online orders, using their item and filter DTO
 * types. It adds category and filter metadata, order details, status changes, good quantity
 * updates and cancel types. Status changes and quantity updates both return the order details.
 */
using Assistant.Data.Dtos.Documents.Online;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Assistant.Data.Dtos.Documents.Online.Details;
using Assistant.Data.Dtos.Documents.Online.Filtering;

namespace Assistant.Services.OnlineOrders;

public interface IOnlineOrdersCatalogService : IBaseDocumentCatalogService<OnlineOrderItemRootDto, OnlineOrderFilterDto>
{
    Task<IList<OnlineOrderCategoryItemDto>> GetOnlineOrdersCategoriesAsync(CancellationToken cancellationToken);

    Task<OnlineOrderFiltersDto> GetOnlineOrdersFiltersAsync(CancellationToken cancellationToken);

    Task<OnlineOrderDetailsRootDto> GetOnlineOrderDetails(long orderId, CancellationToken cancellationToken);

    Task<OnlineOrderDetailsRootDto> ChangeDocumentStatusAsync(
        long orderId,
        ChangeOnlineOrderDocumentStatusDto changeDocumentStatusDto,
        CancellationToken cancellationToken);

    Task<OnlineOrderDetailsRootDto> UpdateOnlineOrderGoodQuantity(
        long orderId,
        long goodId,
        UpdateOnlineOrderGoodQuantityDto patchGoodQuantityDto,
        CancellationToken cancellationToken);
    
    Task<List<CancelTypeDto>> GetOnlineOrderCancelTypes(CancellationToken cancellationToken);

    /// <summary>
    /// employeeId is nullable. The result is a URL segment string for the assigned employees list,
    /// not the list itself.
    /// </summary>
    Task<string> GetAssignedEmployeesListUrlSegmentAsync(long? employeeId, CancellationToken cancellationToken);
}
