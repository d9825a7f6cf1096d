/*
 * Transport documents list, filterable and able to send document links, whose state requests take
 * the document item id and a quick action instead of a bare action type.
 */
using System.Threading.Tasks;
using Assistant.Data.Entities.Documents.Catalog;
using Assistant.Data.Entities.Documents.Sales;
using Assistant.Data.Entities.Documents.Services.QuickAction;
using Assistant.Facades.Filtering;
using Assistant.ViewModel.Documents.ContextActions;

namespace Assistant.Facades
{
    public interface ITransportDocumentsSyncFacade : IFilterableDocumentsItemsFacade<DocumentItemEntity<ActionType>, FilterEntity>
    {
        Task<DocumentStateEntity<ActionType>> RequestDocumentStateAsync(long documentItemId, QuickActionEntity<ActionType> quickAction);
    }
}
