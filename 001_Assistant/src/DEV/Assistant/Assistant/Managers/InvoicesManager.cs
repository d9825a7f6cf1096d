/*
 * Turns invoice operations into service DTOs and maps the service responses back into entities.
 * Create and update both convert the sale items with SalesDocumentsMapper and wrap the result in a
 * generic trade-document DTO. The four state-change methods differ only in the
 * DocumentStatusAction they pass to ChangeDocumentStateAsync. Each call passes the connectivity
 * service's internet cancellation token. The injected services are stored in fields declared at
 * the end of the class.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Assistant.Data.Dtos.Documents;
using Assistant.Data.Dtos.Documents.Sales.Create;
using Assistant.Data.Dtos.Documents.Sales.Update;
using Assistant.Data.Entities.Documents.Sales;
using Assistant.Data.Enums.Documents;
using Assistant.Exceptions;
using Assistant.Extensions;
using Assistant.Factories;
using Assistant.Mappers;
using Assistant.Mappers.Catalog;
using Assistant.Services;
using Assistant.ViewModel.Documents.ContextActions;
using Assistant.Data.Dtos.Documents.Sales;

using RENRILIO.Exceptions;
using RENRILIO.Platform;
using RENRILIO.Reporting;

namespace Assistant.Managers;

public class InvoicesManager : IInvoicesManager
{
    public InvoicesManager(IInvoiceService invoiceService,
        IConnectivityService connectivityService)
    {
        _invoiceService = invoiceService;
        _connectivityService = connectivityService;
    }
    
    /// <summary>
    /// items must not be null, because items.Count is read for the trace before any mapping. Only
    /// the count is logged, not the item contents.
    /// </summary>
    public async Task<InvoiceEntity> CreateInvoiceAsync(long organisationId, IList<SaleItemBaseEntity> items)
    {
        RenrilioLogger.Trace<InvoicesManager>(new[] { (nameof(organisationId), organisationId.ToString()), (nameof(items.Count), items.Count.ToString()) }, null);

        var createInvoiceDto = new TradeDocumentToCreateDto<CreateInvoiceDto>
        {
            CreateDocument = new CreateInvoiceDto
            {
                OrganisationId = organisationId,
                Items = SalesDocumentsMapper.Map(items)
            }
        };

        var insertedSaleDocumentDto =
            await _invoiceService.CreateDocumentAsync(createInvoiceDto, _connectivityService.InternetConnectionCancellationToken);

        return InvoicesMapper.Map(insertedSaleDocumentDto);
    }

    /// <summary>
    /// Update sends the document id together with the organisation and the full item list, in the
    /// same shape as create.
    /// </summary>
    public async Task<InvoiceEntity> UpdateInvoiceAsync(long id, long organisationId, IList<SaleItemBaseEntity> items)
    {
        RenrilioLogger.Trace<InvoicesManager>(new[] { (nameof(id), id.ToString()), (nameof(items.Count), items.Count.ToString()) }, null);

        var updateInvoiceDto = new TradeDocumentToUpdateDto<UpdateInvoiceDto>
        {
            UpdateDocument = new UpdateInvoiceDto
            {
                Id = id,
                OrganisationId = organisationId,
                Items = SalesDocumentsMapper.Map(items)
            }
        };

        var updatedSaleDocumentDto =
            await _invoiceService.UpdateDocumentAsync(updateInvoiceDto, _connectivityService.InternetConnectionCancellationToken);

        return InvoicesMapper.Map(updatedSaleDocumentDto);
    }

    public async Task<InvoiceEntity> GetDocumentAsync(long documentId)
    {
        RenrilioLogger.Trace<InvoicesManager>((nameof(documentId), documentId.ToString()));

        var saleDocument = await _invoiceService.GetDocumentAsync(documentId, _connectivityService.InternetConnectionCancellationToken);

        return InvoicesMapper.Map(saleDocument);
    }

    /// <summary>
    /// Each of these four methods maps to a single DocumentStatusAction value: Roll, Unroll, Delete
    /// or Recover.
    /// </summary>
    public async Task<DocumentStateEntity<ActionType>> RollDocumentAsync(long documentId)
        => await ChangeDocumentStateAsync(documentId, DocumentStatusAction.Roll);

    public async Task<DocumentStateEntity<ActionType>> UnrollDocumentAsync(long documentId)
        => await ChangeDocumentStateAsync(documentId, DocumentStatusAction.Unroll);

    public async Task<DocumentStateEntity<ActionType>> MarkDocumentAsDeletedAsync(long documentId)
        => await ChangeDocumentStateAsync(documentId, DocumentStatusAction.Delete);

    public async Task<DocumentStateEntity<ActionType>> RestoreMarkAsDeletedDocumentAsync(long documentId)
        => await ChangeDocumentStateAsync(documentId, DocumentStatusAction.Recover);

    private async Task<DocumentStateEntity<ActionType>> ChangeDocumentStateAsync(long documentId,
        DocumentStatusAction action)
    {
        // The action is logged using its description text rather than its enum name.
        RenrilioLogger.Trace<InvoicesManager>(new[] { (nameof(documentId), documentId.ToString()),
            ("action", action.GetDescription()) }, null);

        var changeDocumentStateDto = new ChangeDocumentStatusDto
        {
            DocumentId = documentId,
            Action = action
        };

        var updatedDocumentStateDto = await _invoiceService.ChangeDocumentStatusAsync(changeDocumentStateDto, _connectivityService.InternetConnectionCancellationToken);

        // An empty QuickActionDto list is passed to the mapper, so no quick actions are gathered
        // for a state change.
        return updatedDocumentStateDto.Map<ActionType>(new List<Data.Dtos.Documents.Services.QuickAction.QuickActionDto>());
    }

    /// <summary>
    /// Not async: the trace and the DTO are built synchronously, and the service task is returned
    /// as it is, so service failures surface when the caller awaits it.
    /// </summary>
    public Task SendDocumentLinkAsync(long documentId, string customerPhone)
    {
        RenrilioLogger.Trace<OrdersManager>(new[] { (nameof(documentId), documentId.ToString()), (nameof(customerPhone), customerPhone) }, null);

        var sendDocumentLinkDto = new SendDocumentLinkDto
        {
            DocumentId = documentId,
            Phone = customerPhone
        };

        return _invoiceService.SendDocumentLinkAsync(sendDocumentLinkDto, _connectivityService.InternetConnectionCancellationToken);
    }

    /// <summary>
    /// Set once in the constructor and shared by every operation.
    /// </summary>
    private readonly IInvoiceService _invoiceService;
    private readonly IConnectivityService _connectivityService;
}
