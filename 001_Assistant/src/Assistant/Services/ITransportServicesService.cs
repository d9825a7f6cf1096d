/*
 * Declares the transport services document operations: paged filtering, loading one document by
 * id, status changes, sending document links, delivery city and street lookups, delivery time
 * intervals, pre-cost estimates, category metadata, document creation and Wdc retrieval. Every
 * method is asynchronous and takes a CancellationToken.
 */
using Assistant.Data.Dtos.Documents.Catalog;
using Assistant.Data.Dtos.Documents.Services;
using Assistant.Data.Dtos.Documents.Services.Delivery;
using Assistant.Data.Dtos.Documents.Services.Delivery.Intervals;
using Assistant.Data.Dtos.Documents.Services.Metadata;
using Assistant.Data.Dtos.Documents.Sales;
using RENRILIO.Data.Dtos.Paging;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Assistant.Services;

public interface ITransportServicesService
{
    Task<PaginatedDataDto<ServicesDocumentItemRootDto>> FilterDocumentsAsync(FilterDto filterDto, CancellationToken cancellationToken);

    Task<ServicesDocumentRootDto> GetTransportDocumentFromId(long id, CancellationToken cancellationToken);

    /// <summary>
    /// The caller passes the endpoint as a uri, together with a method string and URL parameters,
    /// so the caller chooses which transition to invoke. The result holds the new state with a
    /// quick action.
    /// </summary>
    Task<DocumentStateWithQuickActionDto> ChangeDocumentStatusAsync(string uri, string method, Dictionary<string, object> requestUrlParams, CancellationToken cancellationToken);

    Task SendDocumentLinkAsync(SendDocumentLinkDto sendSaleDocumentDto, CancellationToken cancellationToken);

    Task<List<CityDto>> GetDeliveryCities(string city, string[] polygonSettlementIds, CancellationToken cancellationToken);

    Task<List<StreetDto>> GetDeliveryStreets(string cityId, string street, CancellationToken cancellationToken);

    Task<DeliveryTypeIntervalsDto[]> GetTimeIntervalsAsync(long? marketId, CancellationToken cancellationToken);

    Task<DeliveryCostDto[]> GetPreCostAsync(List<KeyValuePair<string, object>> parameters, CancellationToken cancellationToken);

    Task<CategoryDto[]> GetMetadataAsync(CancellationToken cancellationToken);

    /// <summary>
    /// One call creates the documents. It also carries the cost goods, the Wdc updates, a
    /// shouldRoll flag and extra key-value parameters.
    /// </summary>
    Task<ServicesDocumentShortDto> CreateAsync(ServicesCreateDocumentDto[] docs, DeliveryCostDto[] goods, WdcUpdateDto[] wdcs, bool shouldRoll, List<KeyValuePair<string, object>> parameters, CancellationToken cancellationToken);

    /// <summary>
    /// The cancellation token comes before the optional deliveryType (default 1) and
    /// transportDocumentId (default null), so callers may leave out both.
    /// </summary>
    Task<IEnumerable<ServicesWdcDto>> GetWdcAsync(long[] documentsIds, CancellationToken cancellationToken, int deliveryType = 1, long? transportDocumentId = null);
}
