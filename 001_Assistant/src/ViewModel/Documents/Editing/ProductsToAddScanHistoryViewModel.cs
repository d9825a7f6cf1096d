/*
 * Shows scan history products, all of them selected at first, and lets the user toggle, select
 * all, clear or delete entries, then hands the chosen ones back as product entities with
 * quantities. Prepare stores the incoming entities, and InitializeAsync later wraps them in
 * selectable item view models, so Prepare has to be called before initialization. Every change to
 * the selection or to the collection goes through OnSelectedItemsCountChanged, which refreshes the
 * count, the selection-mode flag and whether the add command is enabled. The chosen products are
 * delivered through NavigationManager.CloseAsync, and ViewDestroy cancels CloseCompletionSource if
 * it is still pending when the view finishes.
 */
using Assistant.Data.Application.ProductDetails;
using Assistant.Data.Entities.Assortment.Goods.Product;
using Assistant.Data.Entities.Assortment.ScanHistories;
using Assistant.Facades;
using Assistant.Factories.ApplicationElements;
using Assistant.Managers;
using Assistant.ViewModel.Abstract;
using Assistant.ViewModel.Scan.Items;
using RENRILIO.Commands;
using RENRILIO.Extensions;
using RENRILIO.ViewModel.Abstract;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Assistant.ViewModel.Documents.Editing
{
    public class ProductsToAddScanHistoryViewModel : ChildWithRemovableItemsViewModel<
        SelectableScanHistoryItemViewModel, SelectableScanHistoryItemViewModel>,
        IViewModel<IList<HistoryProductEntity>, IList<MutableProductEntity>>
    {
        private readonly IApplicationElementsFactory _applicationElementsFactory;

        /// <summary>
        /// Set by Prepare; when it is null or empty, initialization leaves the list empty.
        /// </summary>
        private IList<HistoryProductEntity> _entities;
        private ProductDetailsInfo _productDetailsInfo;

        public ProductsToAddScanHistoryViewModel(
            IScanHistoryFacade scanHistoryFacade,
            IUserContext userContext,
            IApplicationElementsFactory applicationElementsFactory)
            : base(scanHistoryFacade)
        {
            _applicationElementsFactory = applicationElementsFactory;

            AddSelectedItemsToDocumentCommand = new SafeAsyncCommand(
                AddSelectedItemsToDocumentAsync,
                CanAddSelectedItemsToDocument
            );

            CancelSelectionCommand = new SafeCommand(CancelAllSelected);
            SelectAllCommand = new SafeCommand(SelectAll);

            ToggleItemSelectionCommand = new SafeCommand<SelectableScanHistoryItemViewModel>(ToggleItemSelection);

            DeleteSelectedHistoryItemsCommand = new SafeAsyncCommand(DeleteSelectedHistoryItemsAsync);

            CloseCompletionSource = new TaskCompletionSource<IList<MutableProductEntity>>();
        }

        public ISafeAsyncCommand AddSelectedItemsToDocumentCommand { get; }

        public ISafeCommand CancelSelectionCommand { get; }

        public ISafeCommand SelectAllCommand { get; }

        public ISafeCommand<SelectableScanHistoryItemViewModel> ToggleItemSelectionCommand { get; }

        public ISafeAsyncCommand DeleteSelectedHistoryItemsCommand { get; }

        public bool IsSelectionMode => SelectedItemsCount > 0;

        public override string RemoveAllConfirmationTitle => Resources.Strings.DeleteAllVendorCodesFromHistoryText;

        private IEnumerable<SelectableScanHistoryItemViewModel> SelectedItems
            => ItemsCollection.Where(item => item.IsSelected);

        /// <summary>
        /// Nothing is cached: each read enumerates the whole collection, so the view only sees a
        /// new value after OnSelectedItemsCountChanged raises the notification.
        /// </summary>
        public int SelectedItemsCount => SelectedItems.Count(item => item.IsSelected);

        public TaskCompletionSource<IList<MutableProductEntity>> CloseCompletionSource { get; set; }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            if (viewFinishing)
            {
                // Cancels only a task that has not yet reached a final state, and only when the
                // view is finishing for good, so anyone awaiting the result is released instead of
                // waiting forever.
                if (CloseCompletionSource?.Task.IsCanceled == false && CloseCompletionSource?.Task.IsCompleted == false &&
                    CloseCompletionSource?.Task.IsFaulted == false)
                {
                    CloseCompletionSource?.TrySetCanceled();
                }
            }

            base.ViewDestroy(viewFinishing);
        }

        /// <summary>
        /// Closing any way other than the add command hands back an empty list, so the caller
        /// receives no products.
        /// </summary>
        protected override Task CloseAsync() => NavigationManager.CloseAsync(this, Enumerable.Empty<MutableProductEntity>().ToList());

        protected override async Task InitializeAsync()
        {
            if (_entities.IsNotEmpty())
            {
                // Read once, and its CanAddToCart flag is passed to every item; a null info object
                // counts as false.
                _productDetailsInfo = _applicationElementsFactory.GetProductDetailsInfo();

                var historyItems = _entities
                    .Select(e =>
                        new SelectableScanHistoryItemViewModel(LocalizationFacade, e, _productDetailsInfo?.CanAddToCart == true)
                        {
                            IsSelected = true
                        })
                    .ToList();

                await ItemsCollection.ReplaceWithAsync(historyItems);
            }

            // Runs even when there were no entities, so the bindings see a count of 0 and the add
            // command becomes disabled.
            OnSelectedItemsCountChanged();
        }

        public void Prepare(IList<HistoryProductEntity> parameter)
        {
            _entities = parameter;
        }

        protected override void OnDeleteAsync(SelectableScanHistoryItemViewModel removableItemViewModel,
            CancellationToken cancellationToken)
        {
            // The index is captured before removal so that an undo can put the item back at the
            // same position.
            var itemToDeleteIndex = ItemsCollection.IndexOf(removableItemViewModel);

            ItemsCollection.Remove(removableItemViewModel);

            OnSelectedItemsCountChanged();

            // The delay is the undo window and is not awaited. If the token is cancelled during
            // it, the item is restored; otherwise the deletion is finalized through OnItemDeleted.
            // The decision sits in finally because Task.Delay throws when cancelled, and both
            // outcomes have to be handled.
            _ = Task.Run(async () =>
            {
                try
                {
                    await Task.Delay(Common.Constants.UndoAnimationDuration, cancellationToken);
                }
                finally
                {
                    if (cancellationToken.IsCancellationRequested)
                    {
                        ItemsCollection.Insert(itemToDeleteIndex, removableItemViewModel);

                        OnSelectedItemsCountChanged();
                    }
                    else
                    {
                        OnItemDeleted();
                    }
                }
            });
        }

        protected override Task OnDeleteAllItemsAsync()
        {
            ItemsCollection.Clear();

            OnSelectedItemsCountChanged();

            return Task.CompletedTask;
        }

        /// <summary>
        /// Every selected item needs a positive price. For example, with three selected items and
        /// one of them priced at 0, the command stays disabled.
        /// </summary>
        private bool CanAddSelectedItemsToDocument()
        {
            if (SelectedItems.IsEmpty())
                return false;

            return SelectedItems.All(item => item.Price > 0);
        }

        private async Task AddSelectedItemsToDocumentAsync()
        {
            // Selected entities are grouped by vendor code, and each group becomes one entity
            // built from its first member, with the group size as the count. For example, selected
            // codes A, A, B produce A with count 2 and B with count 1.
            var selectedProducts = SelectedItems
            .Where(item => item.Price > 0)
            .Select(item => item.Entity)
                .GroupBy(entity => entity?.VendorCode)
            .Select(group =>
            {
                var firstEntity = group.First();
                var count = group.Count();

                return new MutableProductEntity(
                    firstEntity,
                    firstEntity.NdsTypeId,
                    firstEntity.NdsValue,
                    firstEntity.IsForRequest,
                    count);
            })
                .ToList();

            await NavigationManager.CloseAsync(this, selectedProducts);
        }

        private void CancelAllSelected()
        {
            ItemsCollection.ForEach(item => item.IsSelected = false);
            OnSelectedItemsCountChanged();
        }

        private void SelectAll()
        {
            ItemsCollection.ForEach(item => item.IsSelected = true);
            OnSelectedItemsCountChanged();
        }


        private void ToggleItemSelection(SelectableScanHistoryItemViewModel selectedItemViewModel)
        {
            selectedItemViewModel.IsSelected = !selectedItemViewModel.IsSelected;

            OnSelectedItemsCountChanged();
        }

        private void OnSelectedItemsCountChanged()
        {
            RaisePropertyChanged(nameof(SelectedItemsCount));
            RaisePropertyChanged(nameof(IsSelectionMode));

            AddSelectedItemsToDocumentCommand.RaiseCanExecuteChanged();
        }

        private async Task DeleteSelectedHistoryItemsAsync()
        {
            // Items are removed only when the dialog returns true.
            if (await NavigationManager.NavigateAsync<YesNoConfirmationDialogViewModel, string, bool>(
                Resources.Strings.DeleteSelectedVendorCodesText))
            {
                await ItemsCollection.RemoveAsync(SelectedItems);
            }

            // Runs whether or not the user confirmed, so selection mode always ends after this
            // command.
            CancelSelectionCommand.Execute();
        }
    }
}
