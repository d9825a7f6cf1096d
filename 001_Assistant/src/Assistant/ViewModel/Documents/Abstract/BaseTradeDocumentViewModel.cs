/*
 * Base view model for a paginated, deletable list of trade documents, built over a sync facade. It
 * opens the filter, sort and details pages and awaits their results. After details closes, it
 * finds the row by entity Id and copies the returned totals, customer and state into it. Deletion
 * is deferred: the row is first shown as Deleted, then after a delay the document is either marked
 * deleted through the context actions or restored if the token was cancelled. Context actions come
 * from the subclass in InitializeAsync, and a finishing destroy clears both the facade and the
 * list.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Assistant.Common;
using Assistant.Data.Entities.Documents;
using Assistant.Data.Entities.Documents.Catalog;
using Assistant.Data.Entities.Documents.Sales;
using Assistant.Data.Enums.Catalog;
using Assistant.Facades.Filtering;
using Assistant.Factories.ApplicationElements;
using Assistant.NavigationArgs;
using Assistant.Resources;
using Assistant.ViewModel.Abstract;
using Assistant.ViewModel.Abstract.Documents.Filtering;
using Assistant.ViewModel.Abstract.Documents.Preview;
using Assistant.ViewModel.Documents.ContextActions;
using Assistant.ViewModel.Documents.Sorting;
using RENRILIO.Commands;
using RENRILIO.Dialog;
using RENRILIO.Localization.Messages;
using MvvmCross;

namespace Assistant.ViewModel.Documents.Abstract;

/// <summary>
///     Base document view model class with contextual actions.
/// </summary>
/// <typeparam name="TSyncFacade">The synchronization facade type.</typeparam>
/// <typeparam name="TFilteringStateViewModel">The filtering state view model type.</typeparam>
/// <typeparam name="TFilteringViewModel">The filtering view model type.</typeparam>
/// <typeparam name="TDetailsViewModel">The document details view model type.</typeparam>
/// <typeparam name="TItemViewModel">The document <see cref="TradeDocumentItemBaseViewModel" /> item type.</typeparam>
public abstract class BaseTradeDocumentViewModel<TSyncFacade, TFilteringStateViewModel, TFilteringViewModel,
    TDetailsViewModel, TItemViewModel>
    : RemovableDocumentsPaginatedViewModel<DocumentItemEntity<ActionType>, TSyncFacade, TFilteringStateViewModel,
        TradeDocumentsSortStateViewModel, TItemViewModel, TItemViewModel, ActionType>
    where TSyncFacade : IFilterableDocumentsItemsFacade<DocumentItemEntity<ActionType>, FilterEntity>
    where TFilteringStateViewModel : FilteringStateBaseViewModel, new()
    where TFilteringViewModel : FilteringViewModelBase<TFilteringStateViewModel>
    where TDetailsViewModel :
    DocumentsDetailsBaseViewModel<DocumentItemEntity<ActionType>, IBaseDocumentEntity, ActionType>
    where TItemViewModel : TradeDocumentItemBaseViewModel
{
    #region Fields

    protected readonly TSyncFacade DocumentsSyncFacade;
    protected readonly IApplicationElementsFactory ApplicationElementsFactory;

    /// <summary>
    /// Starts as an empty list and is replaced by GetContextActions in InitializeAsync, so it holds
    /// no actions before initialization.
    /// </summary>
    protected IReadOnlyList<ActionType> AvailableActions;

    #endregion

    #region Constructors

    protected BaseTradeDocumentViewModel(
        TSyncFacade documentsSyncFacade,
        IApplicationElementsFactory applicationElementsFactory,
        IDialog dialog)
        : base(documentsSyncFacade, dialog)
    {
        DocumentsSyncFacade = documentsSyncFacade;
        ApplicationElementsFactory = applicationElementsFactory;
        AvailableActions = new List<ActionType>();
    }

    #endregion

    #region Overrides

    public override string RemoveAllConfirmationTitle => Strings.AreYouSureToDeleteAllItemsText;

    public override void ViewDestroy(bool viewFinishing = true)
    {
        base.ViewDestroy(viewFinishing);
        // Only a finishing destroy drops the facade's items and the visible list; with
        // viewFinishing false both are kept for reuse.
        if (viewFinishing)
        {
            DocumentsSyncFacade.Clear();
            PaginatedItemsCollection.Clear();
        }
    }

    protected override async Task<TFilteringStateViewModel> GetFilteringStateViewModelResultAsync()
    {
        // The current filter state goes to the filtering page, and whatever state that page closes
        // with becomes the result.
        return await NavigationManager
            .NavigateAsync<TFilteringViewModel, TFilteringStateViewModel, TFilteringStateViewModel>(
                FilteringStateViewModel);
    }

    protected override async Task<TradeDocumentsSortStateViewModel> GetSortStateViewModelResultAsync()
    {
        // A new instance built from the current SortBy and SortOrder is passed, so the sort page
        // works on a separate object rather than SortStateViewModel itself.
        var argument = new TradeDocumentsSortStateViewModel(SortStateViewModel.SortBy, SortStateViewModel.SortOrder);
        return await NavigationManager.NavigateAsync<TradeDocumentsSortViewModel, TradeDocumentsSortStateViewModel,
            TradeDocumentsSortStateViewModel>(argument);
    }

    protected override async Task SelectItemAsync(TItemViewModel tradeDocumentItemViewModel)
    {
        await base.SelectItemAsync(tradeDocumentItemViewModel);
        await OnItemSelectedAsync(tradeDocumentItemViewModel.Entity);
    }

    /// <summary>
    ///     Item selection hook.
    /// </summary>
    /// <param name="documentItemEntity">Selected <see cref="DocumentItemEntity{TActionType}" />.</param>
    /// <returns>A task.</returns>
    protected async Task OnItemSelectedAsync(DocumentItemEntity<ActionType> documentItemEntity)
    {
        var documentDetailsArgs =
            new DocumentDetailsNavigationArgs<DocumentItemEntity<ActionType>, ActionType>(documentItemEntity);
        // The details page returns an IBaseDocumentEntity that can be null; OnDocumentChangedAsync
        // then leaves the row untouched.
        var result = await NavigationManager.NavigateAsync<TDetailsViewModel, DocumentDetailsNavigationArgs<
                DocumentItemEntity<ActionType>, ActionType>,
            IBaseDocumentEntity>(documentDetailsArgs);

        // The row is looked up again by entity Id; if no loaded row has that Id, nothing is
        // updated.
        var documentItemToEdit = PaginatedItemsCollection
            .FirstOrDefault(itemVm => itemVm.Entity.Id == documentItemEntity.Id);
        if (documentItemToEdit != null)
        {
            await OnDocumentChangedAsync(PaginatedItemsCollection.IndexOf(documentItemToEdit), result);
        }
    }

    protected override void OnLanguageChanged(LanguageChangedMessage languageChangedMessage)
    {
        base.OnLanguageChanged(languageChangedMessage);
        // Raised after the base handling so bindings re-read the sort state's texts in the new
        // language.
        RaisePropertyChanged(() => SortStateViewModel);
    }

    protected override void OnDeleteAsync(TItemViewModel removableItemViewModel, CancellationToken cancellationToken)
    {
        // Kept so a cancelled delete can put the row back into its previous status.
        var originStatus = removableItemViewModel.Status;
        // Fire-and-forget: the method returns at once while the delete sequence runs on a
        // background task.
        _ = Task.Run(async () =>
        {
            try
            {
                removableItemViewModel.Status = DocumentCompositeState.Deleted;
                await removableItemViewModel.RaiseAllPropertiesChanged();
                // If the token is cancelled during this delay, Task.Delay throws; the finally
                // block still runs, and the exception then ends the discarded task.
                await Task.Delay(Constants.UndoAnimationDuration, cancellationToken);
            }
            finally
            {
                // The token decides the outcome: uncancelled means the document is marked deleted
                // through the context actions, while cancelled restores the saved status.
                if (!cancellationToken.IsCancellationRequested)
                {
                    await ContextActionsAwareViewModel.ExecuteChangeDocumentStatusAsync(removableItemViewModel.Entity,
                        ActionType.MarkDocumentAsDeleted);
                }
                else
                {
                    removableItemViewModel.Status = originStatus;
                }

                // Runs in both outcomes, clearing the pending request so the undo command
                // re-evaluates whether it can execute.
                DeleteItemRequest = null;
                ((IRaiseCanExecuteChanged)UndoDeleteCommand).RaiseCanExecuteChanged();
            }
        }, cancellationToken);
    }

    protected override void OnCustomFilterApplied()
    {
        base.OnCustomFilterApplied();

        // When sorting is unavailable under the applied custom filter, the sort field falls back
        // to its default.
        if (!((ICommand)OpenSortCommand).CanExecute(null))
        {
            SortStateViewModel.SortBy = SortStateViewModel.DefaultSortBy;
        }
    }

    protected override Task InitializeAsync()
    {
        // Filled before base.InitializeAsync runs, replacing the empty list set in the
        // constructor.
        AvailableActions = GetContextActions();
        return base.InitializeAsync();
    }

    #endregion

    /// <summary>
    ///     An abstract method to get the collection of available context actions to be displayed in or hidden from the
    ///     current <see cref="PaginatedViewModel{TItem,TFacade,TFilteringState,TSortingState}.Filter" /> context.
    /// </summary>
    /// <returns>An actions collection.</returns>
    protected abstract IReadOnlyList<ActionType> GetContextActions();

    /// <summary>
    ///     Performs all actions necessary after user changes a document.
    /// </summary>
    /// <param name="index">The document index in the <see cref="ViewModel.Abstract.PaginatedViewModel{TItem,TFacade,TFilteringState,TSortingState}.PaginatedItemsCollection" />.</param>
    /// <param name="editedSaleEntity">The edited <see cref="DocumentItemEntity{TActionType}" />.</param>
    /// <returns>A task.</returns>
    protected async Task OnDocumentChangedAsync(int index, IBaseDocumentEntity editedSaleEntity)
    {
        // A null result means there is nothing to apply, so the row stays as it was.
        if (editedSaleEntity is null) return;

        // The index must be within the collection, or ElementAt throws
        // ArgumentOutOfRangeException.
        var itemViewModel = PaginatedItemsCollection.ElementAt(index);
        var state = editedSaleEntity.DocumentState;

        // The customer is replaced only when the result carries client info; otherwise the row
        // keeps its existing customer.
        if (editedSaleEntity is IClientInfoEntity clientInfo)
        {
            itemViewModel.Entity.DocumentCustomer = new DocumentCustomerEntity(clientInfo.ClientName,
                clientInfo.ClientPhone);
        }

        // For example, a result with TotalPriceWithNds 120 and TotalPrice 100 gives the row
        // AmountNds 120 and Amount 100.
        itemViewModel.Entity.AmountNds = editedSaleEntity.TotalPriceWithNds;
        itemViewModel.Entity.Amount = editedSaleEntity.TotalPrice;
        // The status comes from the new state's composite status, so Status and DocumentState stay
        // in step.
        itemViewModel.Status = state.CompositeStateEntity.CompositeStatus;
        itemViewModel.Entity.DocumentState = state;
        // A single notification after every field is set refreshes the row once.
        await itemViewModel.RaiseAllPropertiesChanged();
    }

    /// <summary>
    /// Applies a new document state to the row at index and keeps its Status equal to that state's
    /// composite status before refreshing all bindings.
    /// </summary>
    protected async Task OnDocumentStateChangedAsync(DocumentStateEntity<ActionType> stateEntity,
        DocumentItemEntity<ActionType> entity, int index)
    {
        var itemViewModel = PaginatedItemsCollection.ElementAt(index);
        itemViewModel.Entity.DocumentState = stateEntity;
        itemViewModel.Status = stateEntity.CompositeStateEntity.CompositeStatus;
        await itemViewModel.RaiseAllPropertiesChanged();
    }
}
