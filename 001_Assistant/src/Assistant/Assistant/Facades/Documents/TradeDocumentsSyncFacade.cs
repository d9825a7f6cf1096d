/*
 * Routes order, invoice and sale documents to the manager for their type, while all of them share
 * one paged list of document items held by the sales documents repository. Listing goes through
 * the filterable paging base, which calls GetPaginatedDataEntityAsync only when the cached list
 * lacks the requested page. That listing call always goes through the sales manager. Link sending,
 * state changes and single-document loads each switch on the document type. State changes first
 * switch on the action, then on the type inside one private helper per action.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Assistant.Collections;
using Assistant.Data.Entities.Documents.Catalog;
using Assistant.Data.Entities.Documents.Sales;
using Assistant.Data.Enums.Catalog;
using Assistant.EventArgs;
using Assistant.Facades.Filtering;
using Assistant.Facades.Observable;
using Assistant.Facades.Removable;
using Assistant.Managers;
using Assistant.Repositories;
using Assistant.ViewModel.Documents.ContextActions;
using RENRILIO.Data.Entities;

namespace Assistant.Facades
{
    public class TradeDocumentsSyncFacade :
        FilterablePaginatedItemsFacadeBase<DocumentItemEntity<ActionType>, FilterEntity>,
        ITradeDocumentsSyncFacade
    {
        /// <summary>
        /// One manager per document type. Each switch below picks one of the three, and a type
        /// other than Order, Invoice or Sale reaches the default branch.
        /// </summary>
        private readonly IOrdersManager _ordersManager;
        private readonly ISalesManager _salesManager;
        private readonly IInvoicesManager _invoicesManager;
        /// <summary>
        /// Owns the SalesDocuments collection that Entities exposes; this facade never creates or
        /// replaces it.
        /// </summary>
        private readonly ISalesDocumentsRepository _salesDocumentsRepository;

        public TradeDocumentsSyncFacade(IInvoicesManager invoicesManager, IOrdersManager ordersManager, ISalesManager salesManager, ISalesDocumentsRepository salesDocumentsRepository)
        {
            _invoicesManager = invoicesManager;
            _ordersManager = ordersManager;
            _salesManager = salesManager;
            _salesDocumentsRepository = salesDocumentsRepository;
            // Runs after the repository field is set, because subscribing reads Entities, which
            // dereferences _salesDocumentsRepository; earlier it would throw
            // NullReferenceException.
            SubscribeToEvents();
        }

        /// <summary>
        /// Returns the repository's collection itself, so inserts, removals and clears made here
        /// are seen by every holder of that repository, and their change events reach this facade's
        /// subscribers.
        /// </summary>
        public override PaginatedExtendedObservableCollection<DocumentItemEntity<ActionType>> Entities
            => _salesDocumentsRepository.SalesDocuments;

        /// <summary>
        /// Keeps ids unique and puts the newest item on top: an item with the same Id is removed
        /// first, then the entity goes in at index 0. For example, ids [5, 7, 9] plus an updated 7
        /// give [7, 5, 9].
        /// </summary>
        public override void Insert(DocumentItemEntity<ActionType> entity)
        {
            // Linear scan of the whole collection; only the first match is removed.
            var sameIdItem = _salesDocumentsRepository.SalesDocuments.FirstOrDefault(d => d.Id == entity.Id);
            if(sameIdItem != null)
            {
                _salesDocumentsRepository.SalesDocuments.Remove(sameIdItem);
            }
            _salesDocumentsRepository.SalesDocuments.Insert(0, entity);
        }

        /// <summary>
        /// Not an async method, so an unknown type throws SwitchExpressionException straight to the
        /// caller instead of returning a faulted task. For known types the manager's task is handed
        /// back unawaited.
        /// </summary>
        public Task SendDocumentLinkAsync(DocumentType documentType, long documentId, string customerPhone)
        {
            Task task;
            switch (documentType)
            {
                case DocumentType.Order:
                    task = _ordersManager.SendDocumentLinkAsync(documentId, customerPhone);
                    break;
                case DocumentType.Invoice:
                    task = _invoicesManager.SendDocumentLinkAsync(documentId, customerPhone);
                    break;
                case DocumentType.Sale:
                    task = _salesManager.SendDocumentLinkAsync(documentId, customerPhone);
                    break;
                default:
                    throw new SwitchExpressionException(documentType);
            }
            return task;
        }

        /// <summary>
        /// The action is dispatched here and the document type in the helper, covering four actions
        /// by three types. Because the method is async, an unknown action (ArgumentException) and
        /// an unknown type (NotSupportedException) both surface when the returned task is awaited.
        /// </summary>
        public async Task<DocumentStateEntity<ActionType>> RequestDocumentStateAsync(long documentItemId, ActionType type, DocumentType documentType)
        {
            DocumentStateEntity<ActionType> documentStateEntity;
            var actionType = type;
            switch (actionType)
            {
                case ActionType.RollDocument:
                    documentStateEntity = await RollDocumentAsync(documentItemId, documentType);
                    break;
                case ActionType.UnrollDocument:
                    documentStateEntity = await UnrollDocumentAsync(documentItemId, documentType);
                    break;
                case ActionType.RestoreMarkAsDeletedDocument:
                    documentStateEntity = await RestoreDeletedDocumentAsync(documentItemId, documentType);
                    break;
                case ActionType.MarkDocumentAsDeleted:
                    documentStateEntity = await MarkDocumentAsDeletedAsync(documentItemId, documentType);
                    break;
                default:
                    // The literal text "type" becomes the exception message.
                    throw new ArgumentException(@"type");
            }
            return documentStateEntity;
        }

        /// <summary>
        /// Only the matching arm is evaluated, so just one manager is called, and its result is
        /// returned as the common BaseTradeDocumentEntity. An unknown type faults the returned
        /// task.
        /// </summary>
        public async Task<BaseTradeDocumentEntity> GetDocumentAsync(DocumentType documentType, long documentId)
        {
            return documentType switch
            {
                DocumentType.Order => await _ordersManager.GetDocumentAsync(documentId),
                DocumentType.Invoice => await _invoicesManager.GetDocumentAsync(documentId),
                DocumentType.Sale => await _salesManager.GetDocumentAsync(documentId),
                _ => throw new SwitchExpressionException(documentType),
            };
        }

        /// <summary>
        /// Reached from LoadFilteredDataAsync only when the cache lacks the page. Every document
        /// type in this list is loaded through the sales manager with the caller's filter, page and
        /// limit.
        /// </summary>
        protected override async Task<PaginatedDataEntity<DocumentItemEntity<ActionType>>> GetPaginatedDataEntityAsync(FilterEntity filter, int page = 0, int limit = 20)
        {
            return await _salesManager.GetDocumentsAsync(filter, page, limit);
        }

        /// <summary>
        /// Removes nothing and never invokes onItemRemoved; the returned task is already complete.
        /// </summary>
        [Obsolete]
        public override Task RemoveItemAsync(long itemId, CancellationToken cancellationToken, Action onItemRemoved)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// The four helpers share one shape: Order, Invoice and Sale map to that action's call on
        /// the matching manager, and any other type throws NotSupportedException.
        /// </summary>
        private async Task<DocumentStateEntity<ActionType>> RollDocumentAsync(long documentItemId, DocumentType docType)
        {
            DocumentStateEntity<ActionType> documentStateEntity;
            switch (docType)
            {
                case DocumentType.Order:
                    documentStateEntity = await _ordersManager.RollDocumentAsync(documentItemId);
                    break;
                case DocumentType.Invoice:
                    documentStateEntity = await _invoicesManager.RollDocumentAsync(documentItemId);
                    break;
                case DocumentType.Sale:
                    documentStateEntity = await _salesManager.RollDocumentAsync(documentItemId);
                    break;
                default:
                    throw new NotSupportedException();
            }
            return documentStateEntity;
        }

        private async Task<DocumentStateEntity<ActionType>> UnrollDocumentAsync(long documentItemId, DocumentType docType)
        {
            DocumentStateEntity<ActionType> documentStateEntity;
            switch (docType)
            {
                case DocumentType.Order:
                    documentStateEntity = await _ordersManager.UnrollDocumentAsync(documentItemId);
                    break;
                case DocumentType.Invoice:
                    documentStateEntity = await _invoicesManager.UnrollDocumentAsync(documentItemId);
                    break;
                case DocumentType.Sale:
                    documentStateEntity = await _salesManager.UnrollDocumentAsync(documentItemId);
                    break;
                default:
                    throw new NotSupportedException();
            }
            return documentStateEntity;
        }

        private async Task<DocumentStateEntity<ActionType>> RestoreDeletedDocumentAsync(long documentItemId, DocumentType docType)
        {
            DocumentStateEntity<ActionType> documentStateEntity;
            switch (docType)
            {
                case DocumentType.Order:
                    documentStateEntity = await _ordersManager.RestoreMarkAsDeletedDocumentAsync(documentItemId);
                    break;
                case DocumentType.Invoice:
                    documentStateEntity = await _invoicesManager.RestoreMarkAsDeletedDocumentAsync(documentItemId);
                    break;
                case DocumentType.Sale:
                    documentStateEntity = await _salesManager.RestoreMarkAsDeletedDocumentAsync(documentItemId);
                    break;
                default:
                    throw new NotSupportedException();
            }
            return documentStateEntity;
        }

        private async Task<DocumentStateEntity<ActionType>> MarkDocumentAsDeletedAsync(long documentItemId, DocumentType docType)
        {
            DocumentStateEntity<ActionType> documentStateEntity;
            switch (docType)
            {
                case DocumentType.Order:
                    documentStateEntity = await _ordersManager.MarkDocumentAsDeletedAsync(documentItemId);
                    break;
                case DocumentType.Invoice:
                    documentStateEntity = await _invoicesManager.MarkDocumentAsDeletedAsync(documentItemId);
                    break;
                case DocumentType.Sale:
                    documentStateEntity = await _salesManager.MarkDocumentAsDeletedAsync(documentItemId);
                    break;
                default:
                    throw new NotSupportedException();
            }
            return documentStateEntity;
        }
    }
}
