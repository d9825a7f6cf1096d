/*
 * Facade for transport service documents that sends every server call to a single
 * ITransportServicesManager and keeps its own paged collection. Paging and filtering come from the
 * filterable base, which calls GetPaginatedDataEntityAsync only when the cache lacks a page. Link
 * sending, status changes and single-document loads forward straight to the manager.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Assistant.Collections;
using Assistant.Data.Entities.Documents.Catalog;
using Assistant.Data.Entities.Documents.Sales;
using Assistant.Data.Entities.Documents.Services;
using Assistant.Data.Entities.Documents.Services.QuickAction;
using Assistant.Data.Enums.Catalog;
using Assistant.EventArgs;
using Assistant.Facades.Filtering;
using Assistant.Facades.Observable;
using Assistant.Facades.Removable;
using Assistant.Managers;
using Assistant.ViewModel.Documents.ContextActions;
using RENRILIO.Data.Entities;

namespace Assistant.Facades
{
    public class TransportDocumentsSyncFacade :
        FilterablePaginatedItemsFacadeBase<DocumentItemEntity<ActionType>, FilterEntity>,
        ITransportDocumentsSyncFacade
    {
        private readonly ITransportServicesManager _transportServicesManager;

        public TransportDocumentsSyncFacade(ITransportServicesManager transportServicesManager)
        {
            _transportServicesManager = transportServicesManager;
            // The collection must exist before SubscribeToEvents attaches to Entities. The
            // getter-only property can only be assigned here.
            Entities = new PaginatedExtendedObservableCollection<DocumentItemEntity<ActionType>>();
            SubscribeToEvents();
        }

        public override PaginatedExtendedObservableCollection<DocumentItemEntity<ActionType>> Entities { get; }

        /// <summary>
        /// Places the item first without looking for an existing item with the same Id.
        /// </summary>
        public override void Insert(DocumentItemEntity<ActionType> entity)
        {
            Entities.Insert(0, entity);
        }

        /// <summary>
        /// Nothing is removed and onItemRemoved is never invoked.
        /// </summary>
        public override Task RemoveItemAsync(long id, CancellationToken cancellationToken, Action onItemRemoved)
        {
            return Task.CompletedTask;
        }

        protected override Task<PaginatedDataEntity<DocumentItemEntity<ActionType>>> GetPaginatedDataEntityAsync(FilterEntity filter, int page = 0, int limit = 20)
        {
            return _transportServicesManager.GetDocumentsAsync(filter, page, limit);
        }

        /// <summary>
        /// documentType is not used; every link goes through the transport manager.
        /// </summary>
        public Task SendDocumentLinkAsync(DocumentType documentType, long documentId, string customerPhone)
        {
            return _transportServicesManager.SendDocumentLinkAsync(documentId, customerPhone);
        }

        /// <summary>
        /// Only quickAction reaches the manager; documentItemId is not used.
        /// </summary>
        public Task<DocumentStateEntity<ActionType>> RequestDocumentStateAsync(long documentItemId, QuickActionEntity<ActionType> quickAction)
        {
            return _transportServicesManager.ChangeDocumentStatusAsync(quickAction);
        }

        public Task<ServicesDocumentEntity> GetDocumentAsync(long documentId)
        {
            return _transportServicesManager.GetDocumentAsync(documentId);
        }
    }
}
