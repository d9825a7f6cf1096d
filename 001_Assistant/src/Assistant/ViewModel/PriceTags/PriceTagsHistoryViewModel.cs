/*
 * Shows a paged, filterable and sortable history of price label documents, backed by the price
 * label sync facade. Pages come from the facade with the current filter and sort state. Filter,
 * sort and search are edited on screens opened through the navigation manager. Context actions
 * such as status changes and opening details go through a lazily built helper. That helper gets
 * delegates to map between list indexes and entities. Deletion is delayed so it can be undone. A
 * market change or the final destruction of the view clears both the facade and the loaded items.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Assistant.Common;
using Assistant.Data.Entities.Documents.Catalog;
using Assistant.Data.Enums.Catalog;
using Assistant.Facades;
using Assistant.Messages;
using Assistant.NavigationArgs;
using Assistant.ViewModel.Abstract;
using Assistant.ViewModel.Abstract.Documents.ContextActions;
using Assistant.ViewModel.Documents.ContextActions;
using Assistant.ViewModel.PriceTags.Filtering;
using Assistant.ViewModel.PriceTags.Preview;
using Assistant.ViewModel.PriceTags.Search;
using Assistant.ViewModel.PriceTags.Sorting;
using RENRILIO.Commands;
using RENRILIO.Dialog;
using RENRILIO.Extensions;
using RENRILIO.Localization.Messages;
using RENRILIO.Reporting;

namespace Assistant.ViewModel.PriceTags;

public class PriceTagsHistoryViewModel : RemovableDocumentsPaginatedViewModel<DocumentItemEntity<ActionType>, IPriceLabelDocumentsSyncFacade, PriceTagsFilteringStateViewModel, PriceTagsSortStateViewModel, PriceTagsHistoryItemViewModel, PriceTagsHistoryItemViewModel, ActionType>
{
    private readonly IPriceLabelDocumentsSyncFacade _priceLabelDocumentsSyncFacade;
    /// <summary>
    /// Built on first access of ContextActionsAwareViewModel and reused afterwards, so every row
    /// shares the same context menu command.
    /// </summary>
    private PriceTagsContextActionsAwareViewModel<DocumentItemEntity<ActionType>> _priceTagsContextActionsAwareViewModel;

    public PriceTagsHistoryViewModel(IPriceLabelDocumentsSyncFacade priceLabelDocumentsSyncFacade, IDialog dialog) : base(priceLabelDocumentsSyncFacade, dialog)
    {
        _priceLabelDocumentsSyncFacade = priceLabelDocumentsSyncFacade;

        // The subscription is tied to Disposables, so it ends with the view model.
        Messenger.Subscribe<MarketChangedMessage>(OnMarketChanged)
            .DisposeWith(Disposables);
    }

    public override ContextActionsAwareViewModel<DocumentItemEntity<ActionType>, DocumentItemEntity<ActionType>, ActionType> ContextActionsAwareViewModel
    {
        get
        {
            // The helper reaches back into this list through two delegates. One maps an index to
            // its entity, and the other maps an entity to its index.
            return _priceTagsContextActionsAwareViewModel ??= new PriceTagsContextActionsAwareViewModel<DocumentItemEntity<ActionType>>(Dialog,
                _priceLabelDocumentsSyncFacade,
                DeleteItemCommand,
                OnDocumentStateChangedAsync,
                OnItemSelectedAsync,
                index => PaginatedItemsCollection.ElementAt(index).Entity,
                entity =>
                {
                    // Stays -1 when no loaded row has the same entity Id, for example after the
                    // list was cleared by a market change.
                    int index = -1;

                    foreach (PriceTagsHistoryItemViewModel itemViewModel in PaginatedItemsCollection)
                    {
                        if (itemViewModel.Entity.Id == entity.Id)
                        {
                            index = PaginatedItemsCollection.IndexOf(itemViewModel);
                            break;
                        }
                    }

                    return index;
                });
        }
    }

    public override string RemoveAllConfirmationTitle => Resources.Strings.AreYouSureToDeleteAllItemsText;

    protected override void OnDeleteAsync(PriceTagsHistoryItemViewModel itemViewModel, CancellationToken cancellationToken)
    {
        // The status is saved so that an undo (cancellation) can put the row back the way it was.
        DocumentCompositeState originStatus = itemViewModel.Status;

        // Runs in the background, so the caller does not wait. If the token is already cancelled
        // before the task starts, none of the body runs and the row stays unchanged.
        Task.Run(async () =>
        {
            try
            {
                // The row shows as deleted straight away, during the undo window, before the
                // server call.
                itemViewModel.Status = DocumentCompositeState.Deleted;

                await itemViewModel.RaiseAllPropertiesChanged();
                // A cancellation during this delay throws, but the finally block still decides
                // between committing and restoring.
                await Task.Delay(Constants.UndoAnimationDuration, cancellationToken);
            }
            finally
            {
                // Only an uncancelled delete reaches the facade, which marks the document as
                // deleted.
                if (!cancellationToken.IsCancellationRequested)
                {
                    await ContextActionsAwareViewModel.ExecuteChangeDocumentStatusAsync(itemViewModel.Entity, ActionType.MarkDocumentAsDeleted);
                }
                else
                {
                    itemViewModel.Status = originStatus;
                }

                // Clearing the pending request and refreshing UndoDeleteCommand ends the undo
                // window in both outcomes.
                DeleteItemRequest = null;

                UndoDeleteCommand.RaiseCanExecuteChanged();
            }
        }, cancellationToken);
    }

    public override void ViewDestroy(bool viewFinishing = true)
    {
        base.ViewDestroy(viewFinishing);

        // Cached documents and rows are dropped only when the view is truly finishing, not on a
        // temporary teardown.
        if (viewFinishing)
        {
            _priceLabelDocumentsSyncFacade.Clear();
            PaginatedItemsCollection.Clear();
        }
    }

    protected override Task StartSearchAsync() => NavigationManager.NavigateAsync<PriceTagsDocumentsSearchManuallyViewModel>();

    /// <summary>
    /// Only documents in Created or Printed state can be deleted; any other state is refused.
    /// </summary>
    protected override bool CanDelete(int index) =>
        PaginatedItemsCollection.ElementAt(index).Entity.DocumentState.CompositeStateEntity.CompositeStatus
            is DocumentCompositeState.Created or DocumentCompositeState.Printed;

    protected override Task<PriceTagsFilteringStateViewModel> GetFilteringStateViewModelResultAsync() => NavigationManager.NavigateAsync<PriceTagsFilteringViewModel, PriceTagsFilteringStateViewModel, PriceTagsFilteringStateViewModel>(FilteringStateViewModel);

    /// <summary>
    /// A new sort state built from the current order is passed in, so the sort screen edits a copy
    /// and not the live state.
    /// </summary>
    protected override async Task<PriceTagsSortStateViewModel> GetSortStateViewModelResultAsync() => await NavigationManager.NavigateAsync<PriceTagsSortViewModel, PriceTagsSortStateViewModel, PriceTagsSortStateViewModel>(new PriceTagsSortStateViewModel(SortStateViewModel.SortOrder));

    protected override IList<PriceTagsHistoryItemViewModel> GetItemViewModelsCollection(IEnumerable<DocumentItemEntity<ActionType>> entities) => entities.Select(entity => new PriceTagsHistoryItemViewModel(ContextActionsAwareViewModel.CreateContextMenuCommand, LocalizationFacade, entity)).ToList();

    /// <summary>
    /// Each call builds a fresh filter from the current filter and sort state. Results are always
    /// sorted by creation date, and pages hold 20 items, so pageIndexToLoad 2 asks for items 40 to
    /// 59.
    /// </summary>
    protected override Task<RENRILIO.Data.Entities.PaginatedDataEntity<DocumentItemEntity<ActionType>>> GetPaginatedDataEntityAsync(int pageIndexToLoad = 0)
    {
        FilterEntity filterEntity = new()
        {
            Types = FilteringStateViewModel.Types,
            States = FilteringStateViewModel.States,
            AuthorType = FilteringStateViewModel.AuthorType,
            DateFrom = FilteringStateViewModel.DateFrom,
            DateTo = FilteringStateViewModel.DateTo,
            Sort = new SortEntity()
            {
                Order = SortStateViewModel.SortOrder,
                Field = SortBy.Created
            }
        };

        return _priceLabelDocumentsSyncFacade.LoadFilteredDataAsync(filterEntity, pageIndexToLoad, 20);
    }

    protected override async Task SelectItemAsync(PriceTagsHistoryItemViewModel itemViewModel)
    {
        await base.SelectItemAsync(itemViewModel);
        // After the base selection handling, the document details screen is opened for the
        // selected entity.
        await OnItemSelectedAsync(itemViewModel.Entity);
    }

    private async Task OnItemSelectedAsync(DocumentItemEntity<ActionType> documentItemEntity)
    {
        DocumentDetailsNavigationArgs<DocumentItemEntity<ActionType>, ActionType> navigationArgs = new(documentItemEntity);
        await NavigationManager.NavigateAsync<PriceTagsHistoryDetailsViewModel, DocumentDetailsNavigationArgs<DocumentItemEntity<ActionType>, ActionType>>(navigationArgs);
    }

    private void OnMarketChanged(MarketChangedMessage marketChangedMessage)
    {
        RenrilioLogger.Trace<PriceTagsHistoryViewModel>(("marketChangedMessage", marketChangedMessage.MarketId.ToString()));

        // Cached pages belong to the previous market, so both the facade and the list are emptied
        // and the next load starts over.
        _priceLabelDocumentsSyncFacade.Clear();
        PaginatedItemsCollection.Clear();
    }

    protected override void OnLanguageChanged(LanguageChangedMessage languageChangedMessage)
    {
        base.OnLanguageChanged(languageChangedMessage);

        // Raised so that bindings through SortStateViewModel re-read their text in the new
        // language.
        RaisePropertyChanged(nameof(SortStateViewModel));
    }

    private async Task OnDocumentStateChangedAsync(Data.Entities.Documents.Sales.DocumentStateEntity<ActionType> stateEntity, DocumentItemEntity<ActionType> entity, int index)
    {
        // The index comes from the context actions helper, which uses the entity-to-index
        // delegate, and the row's status is synced to the new composite state.
        PriceTagsHistoryItemViewModel itemViewModel = PaginatedItemsCollection.ElementAt(index);

        itemViewModel.Entity.DocumentState = stateEntity;
        itemViewModel.Status = stateEntity.CompositeStateEntity.CompositeStatus;

        await itemViewModel.RaiseAllPropertiesChanged();
    }
}
