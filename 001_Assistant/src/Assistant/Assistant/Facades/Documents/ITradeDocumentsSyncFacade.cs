/*
 * Trade documents list, filterable and able to send document links, that requests a document's
 * state for an action type and document type, and fetches a full trade document by type and id.
 */
using System.Threading.Tasks;
using Assistant.Data.Entities.Documents.Catalog;
using Assistant.Data.Entities.Documents.Sales;
using Assistant.Data.Enums.Catalog;
using Assistant.Facades.Filtering;
using Assistant.ViewModel.Documents.ContextActions;

namespace Assistant.Facades
{
    public interface ITradeDocumentsSyncFacade : IFilterableDocumentsItemsFacade<DocumentItemEntity<ActionType>, FilterEntity>
    {
        Task<DocumentStateEntity<ActionType>> RequestDocumentStateAsync(long documentItemId, ActionType type, DocumentType documentType);

        Task<BaseTradeDocumentEntity> GetDocumentAsync(DocumentType documentType, long documentId);
    }
}
