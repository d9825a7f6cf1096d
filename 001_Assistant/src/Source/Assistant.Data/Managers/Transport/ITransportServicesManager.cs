/*
 * Declares transport and delivery service operations. They cover listing and reading service
 * documents, changing a document's status through a quick action entity, and sending document
 * links. They also cover city and street lookups, delivery time intervals, cost estimates,
 * metadata categories and document creation. GetPreCostAsync and CreateAsync take the same
 * List<KeyValuePair<string, object>> parameter shape. CreateAsync also takes documents, cost
 * entries and ServicesWdcEntity items, and a shouldRoll flag.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using RENRILIO.Data.Entities;
using Assistant.Data.Entities.Documents.Catalog;
using Assistant.Data.Entities.Documents.Services;
using Assistant.Data.Entities.Documents.Services.Delivery;
using Assistant.Data.Entities.Documents.Services.Delivery.Intervals;
using Assistant.Data.Entities.Documents.Services.Metadata;
using Assistant.Data.Entities.Documents.Services.QuickAction;
using Assistant.Data.Entities.Documents.Sales;
using Assistant.ViewModel.Documents.ContextActions;
using System.Threading.Tasks;

namespace Assistant.Managers
{
    public interface ITransportServicesManager
    {
        Task<PaginatedDataEntity<DocumentItemEntity<ActionType>>> GetDocumentsAsync(FilterEntity filterEntity, int page = 0, int limit = 20);

        Task<ServicesDocumentEntity> GetDocumentAsync(long id);

        Task<DocumentStateEntity<ActionType>> ChangeDocumentStatusAsync(QuickActionEntity<ActionType> quickActionEntity);

        Task SendDocumentLinkAsync(long documentId, string customerPhone);
        Task<List<CityEntity>> GetDeliveryCitiesAsync(string city, string[] polygonSettlementIds);

        Task<List<StreetEntity>> GetDeliveryStreetsAsync(
            string cityId,
            string street);
        
        Task<DeliveryTypeIntervalsEntity[]> GetTimeIntervalsAsync();

        Task<IImmutableList<DeliveryCostEntity>> GetPreCostAsync(List<KeyValuePair<string, object>> parameters);

        Task<IImmutableList<CategoryEntity>> GetMetadataAsync();

        Task CreateAsync(
            DeliveryDocumentEntity[] docs,
            DeliveryCostEntity[] goods,
            ServicesWdcEntity[] wdcs,
            bool shouldRoll,
            List<KeyValuePair<string, object>> parameters);
        /// <summary>
        /// deliveryType defaults to 1 and transportDocumentId to null when omitted; the result is a
        /// sequence of ServicesWdcEntity for the given document ids.
        /// </summary>
        Task<IEnumerable<ServicesWdcEntity>> GetWdcAsync(long[] documentsIds, int deliveryType = 1, long? transportDocumentId = null);
    }
}
