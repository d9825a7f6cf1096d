/*
 * Declares the online order workflow. It covers finding an order by barcode, paging through
 * filtered orders, loading categories, filters, details and cancel types, and updating a good's
 * quantity. Orders move through processing via GetToWorkAsync, CancelProcessingAsync,
 * CompleteNotPassedProcessingAsync and CompleteProcessingAsync. Each of these four takes the
 * document id, the acting employee id and a comment, and returns an OnlineOrderDetailsEntity.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Assistant.Data.Dtos.Documents.Online;
using Assistant.Data.Dtos.Documents.Online.Details;
using Assistant.Data.Entities.Documents.Online;
using Assistant.Data.Entities.Documents.Online.Details;
using Assistant.Data.Entities.Documents.Online.Filtering;
using RENRILIO.Data.Entities;

namespace Assistant.Managers.OnlineOrders;

public interface IOnlineOrdersManager
{
    /// <summary>
    /// Marked obsolete with error set to true, so any call fails to compile; lookups go through
    /// SearchDocumentByBarcodeAsync instead.
    /// </summary>
    [Obsolete("Not allowed for online orders, use SearchDocumentByBarcodeAsync", true)]
    Task<OnlineOrderItemDto> SearchDocumentByNumberAsync(string number, int year);

    Task<OnlineOrderItemEntity> SearchDocumentByBarcodeAsync(string barcode);

    /// <summary>
    /// Page defaults to 0 and limit to 20 when omitted.
    /// </summary>
    Task<PaginatedDataEntity<OnlineOrderItemEntity>> GetDocumentsAsync(OnlineOrderFilterEntity filter, int page = 0, int limit = 20);

    Task<IList<OnlineOrderCategoryEntity>> GetOnlineOrdersCategoriesAsync();

    Task<OnlineOrderFiltersEntity> GetOnlineOrdersFiltersAsync();

    Task<OnlineOrderDetailsEntity> GetOnlineOrderDetailsAsync(long orderId);

    /// <summary>
    /// shouldClearSelection defaults to false, as does clearGoodsSelection on
    /// CancelProcessingAsync.
    /// </summary>
    Task<OnlineOrderDetailsEntity> GetToWorkAsync(
        long documentId,
        long employeeId,
        string comment,
        bool shouldClearSelection = false);

    Task<OnlineOrderDetailsEntity> CancelProcessingAsync(
        long documentId,
        long employeeId,
        string comment,
        bool clearGoodsSelection = false);

    /// <summary>
    /// placementGoods defaults to null when no placement goods are passed.
    /// </summary>
    Task<OnlineOrderDetailsEntity> CompleteNotPassedProcessingAsync(
        long documentId,
        long employeeId,
        string comment,
        List<VStorePlacementGoodDto> placementGoods = null);

    Task<OnlineOrderDetailsEntity> CompleteProcessingAsync(
        long documentId,
        long employeeId,
        string comment);

    Task<OnlineOrderDetailsEntity> UpdateOnlineOrderGoodQuantity(long orderId, OnlineOrderGoodEntity goodEntity);

    Task<List<CancelTypeEntity>> GetOnlineOrderCancelTypes();

    /// <summary>
    /// Returns form link with employeeIds filter
    /// </summary>
    /// <param name="employeeId">An id of employee whom url will be generated for.
    /// Optional, in case user doesn't want to fill this filter.</param>
    Task<string> GetAssignedEmployeesListUrlSegmentAsync(long? employeeId = default);
}
