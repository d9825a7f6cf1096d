/*
 * Document catalog lookups: a document by type, number and year, or by barcode and type, and
 * service sale documents for a phone, optionally narrowed to an agent id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using Assistant.Data.Entities.Documents.Catalog;
using Assistant.Data.Entities.Documents.Services;
using Assistant.Data.Enums.Catalog;
using Assistant.ViewModel.Documents.ContextActions;

namespace Assistant.Managers;

public interface IDocumentsCatalogManager
{
    Task<DocumentItemEntity<ActionType>> SearchDocumentByNumberAsync(DocumentType docymentType, string number, int year);

    Task<DocumentItemEntity<ActionType>> SearchDocumentByBarcodeAsync(string barcode, DocumentType documentType);

    Task<IEnumerable<ServicesSalesDocumentEntity>> GetServiceSaleDocumentsAsync(string phone, long? agentId = default);
}
