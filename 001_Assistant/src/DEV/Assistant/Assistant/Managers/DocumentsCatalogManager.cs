/*
 * Builds search queries for the document catalog and maps the results into entities. Searches by
 * number and by barcode both build a SearchDocumentQueryDto and go through SearchDocumentAsync.
 * The service-sale document list is mapped with DocumentItemMapper instead. Each service call
 * passes the connectivity service's internet cancellation token, so requests are tied to that
 * token.
 */
using System;
using System.Threading.Tasks;

using Assistant.Data.Dtos.Documents.Catalog.Search;
using Assistant.Data.Entities.Documents.Catalog;
using Assistant.Data.Entities.Documents.Services;
using Assistant.Data.Enums.Catalog;
using Assistant.Exceptions;
using Assistant.Extensions;
using Assistant.Factories;
using Assistant.Mappers;
using Assistant.Mappers.Catalog;
using Assistant.Services;
using Assistant.ViewModel.Documents.ContextActions;
using RENRILIO.Exceptions;
using RENRILIO.Platform;
using System.Collections.Generic;
using RENRILIO.Reporting;

namespace Assistant.Managers;

public class DocumentsCatalogManager : IDocumentsCatalogManager
{
    #region Fields

    private readonly IDocumentsCatalogService _documentsCatalogService;
    private readonly IConnectivityService _connectivityService;

    #endregion

    #region Constructors

    public DocumentsCatalogManager(IDocumentsCatalogService documentsCatalogService,
        IConnectivityService connectivityService)
    {
        _documentsCatalogService = documentsCatalogService;
        _connectivityService = connectivityService;
    }

    #endregion

    #region Methods

    public async Task<DocumentItemEntity<ActionType>> SearchDocumentByNumberAsync(DocumentType docymentType,
        string number, int year)
    {
        // Only the number is logged. The type and year are not.
        RenrilioLogger.Trace<DocumentsCatalogManager>(("number", number), null);

        var searchDocumentQueryDto = new SearchDocumentQueryDto
        {
            Type = docymentType,
            Year = year,
            Number = number
        };

        var documentItem = await SearchDocumentAsync(searchDocumentQueryDto);

        return documentItem;
    }

    public async Task<DocumentItemEntity<ActionType>> SearchDocumentByBarcodeAsync(string barcode,
        DocumentType documentType)
    {
        RenrilioLogger.Trace<DocumentsCatalogManager>(("barcode", barcode), null);

        var searchDocumentQueryDto = new SearchDocumentQueryDto
        {
            Type = documentType,
            Year = DateTime.UtcNow.Year,
            Barcode = barcode
        };

        var documentItem = await SearchDocumentAsync(searchDocumentQueryDto);

        return documentItem;
    }

    /// <summary>
    /// Unlike the searches, this call writes no trace. The phone and a null agentId are forwarded
    /// exactly as given.
    /// </summary>
    public async Task<IEnumerable<ServicesSalesDocumentEntity>> GetServiceSaleDocumentsAsync(string phone, long? agentId)
    {
        var serviceSaleDocuments =
            await _documentsCatalogService.GetServiceSaleDocumentsAsync(phone, agentId,
                _connectivityService.InternetConnectionCancellationToken);

        return DocumentItemMapper.Map(serviceSaleDocuments);
    }

    private async Task<DocumentItemEntity<ActionType>> SearchDocumentAsync(
        SearchDocumentQueryDto searchDocumentQueryDto)
    {
        var documentItemDto = await _documentsCatalogService.SearchDocumentAsync(searchDocumentQueryDto,
            _connectivityService.InternetConnectionCancellationToken);

        // When the service returns null, the caller also receives null rather than an exception.
        var documentItem = documentItemDto?.Map<ActionType>();

        return documentItem;
    }

    #endregion
}
