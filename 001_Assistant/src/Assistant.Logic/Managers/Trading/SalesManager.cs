/*
 * Converts sales-document operations between entities and service DTOs: creating and updating a
 * sale, listing documents through the catalog service, fetching one document, sending a document
 * link to a phone, and changing a document's state. Every service call passes the connectivity
 * service's internet cancellation token. Roll, unroll, delete-mark and restore all go through one
 * private helper. That helper sends a ChangeDocumentStatusDto and maps the response into a
 * DocumentStateEntity.
 */
using Assistant.Data.Dtos.Documents;
using Assistant.Data.Dtos.Documents.Catalog;
using Assistant.Data.Dtos.Documents.Sales;
using Assistant.Data.Dtos.Documents.Sales.Create;
using Assistant.Data.Dtos.Documents.Sales.Update;
using Assistant.Data.Dtos.Documents.Services.QuickAction;
using Assistant.Data.Entities.Documents;
using Assistant.Data.Entities.Documents.Catalog;
using Assistant.Data.Entities.Documents.Sales;
using Assistant.Data.Enums.Documents;
using Assistant.Extensions;
using Assistant.Mappers;
using Assistant.Mappers.Catalog;
using Assistant.Services;
using Assistant.ViewModel.Documents.ContextActions;
using RENRILIO.Data.Entities;
using RENRILIO.Data.Mappers;
using RENRILIO.Platform;
using RENRILIO.Reporting;

namespace Assistant.Managers;

public class SalesManager : ISalesManager
{
    private readonly ISalesService _salesService;
    private readonly IDocumentsCatalogService _documentsCatalogService;
    private readonly IConnectivityService _connectivityService;

    public SalesManager(ISalesService salesService, IDocumentsCatalogService documentsCatalogService,
        IConnectivityService connectivityService)
    {
        _salesService = salesService;
        _documentsCatalogService = documentsCatalogService;
        _connectivityService = connectivityService;
    }

    public async Task<SaleEntity> CreateSaleDocumentAsync(string customerName, string customerPhone,
        IList<SaleItemBaseEntity> items)
    {
        RenrilioLogger.Trace<SalesManager>((nameof(customerName), customerName),
            (nameof(customerPhone), customerPhone), (nameof(items.Count), items.Count.ToString()));

        // The items are mapped into DTO form, and the sale DTO is wrapped in
        // TradeDocumentToCreateDto, which is the shape the service's create call takes.
        var document = new TradeDocumentToCreateDto<CreateSaleDocumentDto>
        {
            CreateDocument = new CreateSaleDocumentDto()
            {
                CustomerName = customerName,
                CustomerPhone = customerPhone,
                Items = items.Map()
            }
        };

        var documents = await _salesService
            .CreateSalesDocumentAsync(document, _connectivityService.InternetConnectionCancellationToken);

        // The created document returned by the service is mapped back into a SaleEntity.
        return documents.Map();
    }

    public async Task<SaleEntity> UpdateDocumentAsync(long id,
        string customerName,
        string customerPhone,
        IList<SaleItemBaseEntity> items)
    {
        // Logs the customer fields and the item count but not the document id.
        RenrilioLogger.Trace<SalesManager>((nameof(customerName), customerName),
                                      (nameof(customerPhone), customerPhone),
                                      (nameof(items.Count), items.Count.ToString()));

        // The id, the customer fields and the whole mapped item list are sent together in a
        // TradeDocumentToUpdateDto wrapper.
        var updateDocument = new TradeDocumentToUpdateDto<UpdateSaleDto>
        {
            UpdateDocument = new UpdateSaleDto
            {
                Id = id,
                CustomerName = customerName,
                CustomerPhone = customerPhone,
                Items = items.Map()
            }
        };

        var document = await _salesService
                            .UpdateSaleDocumentAsync(updateDocument, _connectivityService.InternetConnectionCancellationToken);
        return document.Map();
    }

    public async Task<PaginatedDataEntity<DocumentItemEntity<ActionType>>> GetDocumentsAsync(FilterEntity filterEntity,
        int page = 0,
        int limit = 20)
    {
        RenrilioLogger.Trace<SalesManager>();

        // Uses the same one-step shift as the scan history paging, so page 0 reaches the filter as
        // 1.
        var skip = page + 1;
        // The paging values are folded into the filter DTO, so the catalog service gets filter and
        // paging in a single object.
        FilterDto filterDto = filterEntity.Map(skip, limit);
        var result = await _documentsCatalogService
            .FilterDocumentsAsync(filterDto, _connectivityService.InternetConnectionCancellationToken);

        // Type arguments are given explicitly so that the method group
        // DocumentItemMapper.Map<ActionType> converts each DocumentItemDto in the page.
        return result.ToPaginatedData<DocumentItemDto, DocumentItemEntity<ActionType>>(DocumentItemMapper.Map<ActionType>);
    }

    public async Task<SaleEntity> GetDocumentAsync(long documentId)
    {
        RenrilioLogger.Trace<SalesManager>((nameof(documentId), documentId.ToString()));

        var entityDto = await _salesService.GetDocumentAsync(documentId, _connectivityService.InternetConnectionCancellationToken);

        return entityDto.Map();
    }

    /// <summary>
    /// This method is not async and returns the service's task directly. An exception thrown
    /// synchronously by the service method therefore surfaces from this call itself, not from
    /// awaiting its task.
    /// </summary>
    public Task SendDocumentLinkAsync(long documentId, string customerPhone)
    {
        RenrilioLogger.Trace<SalesManager>((nameof(documentId), documentId.ToString()),
                                      (nameof(customerPhone), customerPhone));

        var dto = new SendDocumentLinkDto
        {
            DocumentId = documentId,
            Phone = customerPhone
        };

        return _salesService.SendDocumentLinkAsync(dto, _connectivityService.InternetConnectionCancellationToken);
    }
    
    /// <summary>
    /// Roll, Unroll, MarkDocumentAsDeleted and RestoreMarkAsDeleted differ only in the
    /// DocumentStatusAction they pass to ChangeDocumentStateAsync.
    /// </summary>
    public Task<DocumentStateEntity<ActionType>> RollDocumentAsync(long documentId)
    {
        return ChangeDocumentStateAsync(documentId, DocumentStatusAction.Roll);
    }

    public Task<DocumentStateEntity<ActionType>> UnrollDocumentAsync(long documentId)
    {
        return ChangeDocumentStateAsync(documentId, DocumentStatusAction.Unroll);
    }

    public Task<DocumentStateEntity<ActionType>> MarkDocumentAsDeletedAsync(long documentId)
    {
        return ChangeDocumentStateAsync(documentId, DocumentStatusAction.Delete);
    }

    public Task<DocumentStateEntity<ActionType>> RestoreMarkAsDeletedDocumentAsync(long documentId)
    {
        return ChangeDocumentStateAsync(documentId, DocumentStatusAction.Recover);
    }

    private async Task<DocumentStateEntity<ActionType>> ChangeDocumentStateAsync(long documentId, DocumentStatusAction action)
    {
        RenrilioLogger.Trace<SalesManager>((nameof(documentId), documentId.ToString()),
                                      (nameof(action), action.GetDescription()));

        var dto = new ChangeDocumentStatusDto
        {
            DocumentId = documentId, 
            Action = action
        };

        var response = await _salesService
            .ChangeDocumentStatusAsync(dto, _connectivityService.InternetConnectionCancellationToken);

        // A new empty quick-action list is passed, so the mapped state is built without any quick
        // actions.
        var entityDto = DocumentItemMapper.Map<ActionType>(response, Enumerable.Empty<QuickActionDto>().ToList());

        return entityDto;
    }
}
