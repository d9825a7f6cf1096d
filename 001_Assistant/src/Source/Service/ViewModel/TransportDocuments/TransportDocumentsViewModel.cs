/*
 * Lists transport documents page by page, with filtering, sorting, search and per-item context
 * actions. The base view model drives loading and calls GetPaginatedDataEntityAsync with a page
 * index. This class builds the filter from the current filtering and sort state, always pinned to
 * the transport type, and wraps each returned entity in an item view model. The context-actions
 * helper is created on first access and then reused. It reaches the list through two callbacks:
 * one reads an entity by position, and the other finds an entity's position by id.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Assistant.Data.Entities.Documents.Catalog;
using Assistant.Data.Entities.Documents.Sales;
using Assistant.Data.Enums.Catalog;
using Assistant.Factories.ApplicationElements;
using Assistant.Facades;
using Assistant.ViewModel.Abstract.Documents.ContextActions;
using Assistant.ViewModel.Documents.Abstract;
using Assistant.ViewModel.Documents.ContextActions;
using Assistant.ViewModel.Documents.Filtering;
using Assistant.ViewModel.TransportDocuments.Filtering;
using Assistant.ViewModel.TransportDocuments.Items;
using Assistant.ViewModel.TransportDocuments.Preview;
using RENRILIO.Data.Entities;
using RENRILIO.Dialog;

namespace Assistant.ViewModel.TransportDocuments;

public class TransportDocumentsViewModel
    : BaseTradeDocumentViewModel<
        ITransportDocumentsSyncFacade,
        TradeDocumentsFilteringStateViewModel,
        TransportDocumentsFilteringViewModel,
        TransportDocumentDetailsViewModel,
        TransportDocumentItemViewModel>
{
    /// <summary>
    /// Filled once by the ??= in ContextActionsAwareViewModel, so every item shares one helper.
    /// </summary>
    private ContextActionsAwareViewModel<DocumentItemEntity<ActionType>, DocumentItemEntity<ActionType>, ActionType>? _contextActionsAwareViewModel;

    public TransportDocumentsViewModel(
        ITransportDocumentsSyncFacade documentsSyncFacade,
        IApplicationElementsFactory applicationElementsFactory,
        IDialog dialog) 
            : base(documentsSyncFacade, applicationElementsFactory, dialog)
    {
    }

    /// <summary>
    /// Built on first access from the base's dialog, sync facade, delete command and item handlers.
    /// The position lambda expects an index inside the loaded items, since ElementAt throws
    /// otherwise.
    /// </summary>
    public override ContextActionsAwareViewModel<DocumentItemEntity<ActionType>, DocumentItemEntity<ActionType>, ActionType> ContextActionsAwareViewModel =>
        _contextActionsAwareViewModel ??= new TransportDocumentContextActionsAwareViewModel<DocumentItemEntity<ActionType>>(
            Dialog,
            DocumentsSyncFacade,
            DeleteItemCommand,
            OnDocumentStateChangedAsync,
            OnItemSelectedAsync,
            (index) => PaginatedItemsCollection.ElementAt(index).Entity,
            (entity) =>
            {
                // Returns the position of the first loaded item whose entity has the same Id. It
                // returns -1 if none matches, for example when the document is not in the loaded
                // pages.
                int currentIndex = -1;

                foreach (var item in PaginatedItemsCollection)
                {
                    if (item.Entity.Id == entity.Id)
                    {
                        currentIndex = PaginatedItemsCollection.IndexOf(item);

                        break;
                    }
                }

                return currentIndex;
            });

    protected override IReadOnlyList<ActionType> GetContextActions() => 
        ApplicationElementsFactory.GetTransportDocumentsContextActions();

    /// <summary>
    /// Search starts on the barcode scan page; manual entry is reached from there.
    /// </summary>
    protected override async Task StartSearchAsync()
    {
        await NavigationManager.NavigateAsync<Search.TransportDocumentsSearchByScanViewModel>();
    }

    protected override async Task<TradeDocumentsFilteringStateViewModel> GetFilteringStateViewModelResultAsync() =>
        await NavigationManager.NavigateAsync<TransportDocumentsFilteringViewModel, TradeDocumentsFilteringStateViewModel, TradeDocumentsFilteringStateViewModel>(FilteringStateViewModel);

    /// <summary>
    /// Each item gets the shared helper's context-menu command, so all item menus route through one
    /// helper.
    /// </summary>
    protected override IList<TransportDocumentItemViewModel> GetItemViewModelsCollection(IEnumerable<DocumentItemEntity<ActionType>> entities) =>
        entities
            .Select(entity => new TransportDocumentItemViewModel(
                ContextActionsAwareViewModel.CreateContextMenuCommand,
                LocalizationFacade,
                entity))
            .ToList();

    /// <summary>
    /// Amounts left empty in the filtering state are sent as 0. FilteringStateViewModel must be
    /// non-null here, and the sort order and field come from SortStateViewModel.
    /// </summary>
    protected override Task<PaginatedDataEntity<DocumentItemEntity<ActionType>>> GetPaginatedDataEntityAsync(int pageIndexToLoad = 0)
    {
        var filterEntity = new FilterEntity
        {
            Types = new List<DocumentType>
                {
                    DocumentType.Transport
                },
            States = FilteringStateViewModel!.States,
            AuthorType = FilteringStateViewModel.AuthorType,
            DateFrom = FilteringStateViewModel.DateFrom,
            DateTo = FilteringStateViewModel.DateTo,
            AmountFrom = FilteringStateViewModel.AmountFrom ?? 0m,
            AmountTo = FilteringStateViewModel.AmountTo ?? 0m,
            Sort = new SortEntity
            {
                Order = SortStateViewModel.SortOrder,
                Field = SortStateViewModel.SortBy
            }
        };

        return DocumentsSyncFacade.LoadFilteredDataAsync(
            filterEntity,
            pageIndexToLoad);
    }
}
