/*
 * Paged list screen for trade documents. Each page request builds a FilterEntity from the current
 * filtering and sort state and passes it, with the page index, to the sync facade. The returned
 * entities are wrapped in TradeDocumentItemBaseViewModel items that share one context-menu
 * command. Context actions come from a helper created on first use; it is given delegates that map
 * between list positions and entities. Deleting is allowed only for documents whose composite
 * state is Created and which the helper has not already marked as deleted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Assistant.Data.Entities.Documents;
using Assistant.Data.Entities.Documents.Catalog;
using Assistant.Data.Entities.Documents.Sales;
using Assistant.Data.Enums.Catalog;
using Assistant.Facades;
using Assistant.Factories.ApplicationElements;
using Assistant.ViewModel.Abstract.Documents.ContextActions;
using Assistant.ViewModel.Documents.Abstract;
using Assistant.ViewModel.Documents.ContextActions;
using Assistant.ViewModel.Documents.Filtering;
using Assistant.ViewModel.Documents.Preview;
using Assistant.ViewModel.Documents.Search;
using RENRILIO.Dialog;
using RENRILIO.Extensions;
using FilterEntity = Assistant.Data.Entities.Documents.Catalog.FilterEntity;
using SortEntity = Assistant.Data.Entities.Documents.Catalog.SortEntity;

namespace Assistant.ViewModel.Documents
{
    public class TradeDocumentsViewModel : BaseTradeDocumentViewModel<ITradeDocumentsSyncFacade, TradeDocumentsFilteringStateViewModel, TradeDocumentsFilteringViewModel, TradeDocumentDetailsViewModel, TradeDocumentItemBaseViewModel>
    {
        /// <summary>
        /// Stays null until ContextActionsAwareViewModel is first read, and CanDelete depends on
        /// that.
        /// </summary>
        private TradeDocumentContextActionsAwareViewModel<DocumentItemEntity<ActionType>> _contextActionsAwareViewModel;

        public TradeDocumentsViewModel(
            ITradeDocumentsSyncFacade documentsSyncFacade,
            IApplicationElementsFactory applicationElementsFactory,
            IDialog dialog) : base(
            documentsSyncFacade,
            applicationElementsFactory,
            dialog)
        {
        }

        /// <summary>
        /// Built once on first access and reused afterwards. Its delete predicate adds one
        /// condition to CanDelete: no undo of an earlier delete may be pending. The last two
        /// delegates turn a list index into its entity and an entity back into its index.
        /// </summary>
        public override ContextActionsAwareViewModel<DocumentItemEntity<ActionType>, DocumentItemEntity<ActionType>, ActionType> ContextActionsAwareViewModel =>
            _contextActionsAwareViewModel ??= new TradeDocumentContextActionsAwareViewModel<DocumentItemEntity<ActionType>>(Dialog, DocumentsSyncFacade, DeleteItemCommand,
                selectedIndex => CanDelete(selectedIndex) && !CanUndoDelete(),
                ReloadCommand, AvailableActions, OnDocumentChangedAsync, OnDocumentStateChangedAsync, OnItemSelectedAsync,
                index => PaginatedItemsCollection.ElementAt(index).Entity,
                entity =>
                {
                    // Stays -1 when no loaded item has the entity's Id, which tells the helper the
                    // document is not in the current list.
                    var itemIndex = -1;

                    foreach (var item in PaginatedItemsCollection)
                    {
                        // Rows are matched by Id rather than by reference, so a new entity
                        // instance for the same document still finds its row.
                        if (item.Entity.Id == entity.Id)
                        {
                            itemIndex = PaginatedItemsCollection.IndexOf(item);

                            break;
                        }
                    }

                    return itemIndex;
                });

        public override string RemoveAllConfirmationTitle => Resources.Strings.AreYouSureToDeleteAllItemsText;

        protected override IReadOnlyList<ActionType> GetContextActions()
            => ApplicationElementsFactory.GetTradeDocumentsContextActions();

        /// <summary>
        /// Every search starts on the scan screen; manual number entry is reached from there.
        /// </summary>
        protected override async Task StartSearchAsync()
            => await NavigationManager.NavigateAsync<TradeDocumentsSearchByScanViewModel>();

        /// <summary>
        /// Reading ContextActionsAwareViewModel here creates the helper if it does not exist yet,
        /// so every item shares its CreateContextMenuCommand.
        /// </summary>
        protected override IList<TradeDocumentItemBaseViewModel> GetItemViewModelsCollection(IEnumerable<DocumentItemEntity<ActionType>> entities)
            => entities.Select(entity => new TradeDocumentItemBaseViewModel(ContextActionsAwareViewModel.CreateContextMenuCommand, LocalizationFacade, entity)).ToList();

        protected override async Task<RENRILIO.Data.Entities.PaginatedDataEntity<DocumentItemEntity<ActionType>>> GetPaginatedDataEntityAsync(int pageIndexToLoad = 0)
        {
            // A null AmountFrom or AmountTo becomes the type's default value. For example, leaving
            // the upper bound empty sends AmountTo as that default rather than leaving it out.
            var filterEntity = new FilterEntity
            {
                Types = FilteringStateViewModel.Types,
                States = FilteringStateViewModel.States,
                AuthorType = FilteringStateViewModel.AuthorType,
                DateFrom = FilteringStateViewModel.DateFrom,
                DateTo = FilteringStateViewModel.DateTo,
                AmountFrom = FilteringStateViewModel.AmountFrom ?? default,
                AmountTo = FilteringStateViewModel.AmountTo ?? default,
                Sort = new SortEntity
                {
                    Order = SortStateViewModel.SortOrder,
                    Field = SortStateViewModel.SortBy
                }
            };

            // pageIndexToLoad defaults to 0, so a call without an index loads the first page.
            return await DocumentsSyncFacade.LoadFilteredDataAsync(filterEntity, pageIndexToLoad);
        }

        protected override bool CanDelete(int index)
        {
            // If the helper has not been created yet, deletedFlag is null. The comparison with
            // false then fails, so nothing can be deleted until then.
            var deletedFlag = _contextActionsAwareViewModel?.IsMarkedAsDeleted(index);

            // A missing CompositeStateEntity gives null, which does not equal Created, so that
            // item cannot be deleted. ElementAt throws when index is outside the loaded items.
            return PaginatedItemsCollection.ElementAt(index).Entity.DocumentState.CompositeStateEntity?.CompositeStatus == DocumentCompositeState.Created &&
                   deletedFlag == false;
        }
    }
}
