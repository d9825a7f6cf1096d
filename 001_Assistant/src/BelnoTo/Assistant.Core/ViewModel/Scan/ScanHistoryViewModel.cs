/*
 * Shows a paged scan history as one flat list in which date title rows sit between selectable
 * product rows, and lets the user delete the selected rows or add them to the cart or to price
 * tags. Pages of 20 entities come from the scan history facade and are turned into view models
 * grouped by creation date, reusing a date title that is already shown. Selection lives in each
 * item's IsSelected flag, and any selected item puts the screen into selection mode, where tapping
 * a row toggles it instead of opening product details. InitializeAsync fetches the product details
 * info before calling the base, so the cart permission is set for item view models built after
 * that.
 */
using Assistant.Factories.ApplicationElements;
using Assistant.Data.Application.ProductDetails;
using Assistant.Data.Entities.Assortment.ScanHistories;
using Assistant.EventArgs;
using Assistant.Extensions;
using Assistant.Facades;
using Assistant.Facades.Pagination;
using Assistant.Resources;
using Assistant.ViewModel.Scan.Items;
using RENRILIO.Commands;
using RENRILIO.Data.Entities;
using RENRILIO.Dialog;
using RENRILIO.Extensions;
using RENRILIO.Localization.Facades;
using RENRILIO.Reporting;
using RENRILIO.ViewModel;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Assistant.ViewModel.Abstract;
using Assistant.Collections;
using Assistant.ViewModel.Product.Details;

namespace Assistant.ViewModel.Scan
{
    public class ScanHistoryViewModel : ChildWithObservableItemsPaginatedViewModel<HistoryProductEntity, IScanHistoryFacade, MvxItemViewModel, SelectableScanHistoryItemViewModel>
    {
        private readonly IPriceLabelsSyncFacade _priceLabelsSyncFacade;
        private readonly IApplicationElementsFactory _applicationElementsFactory;
        private readonly IDialog _dialog;
        private readonly ICartSyncFacade _cartSyncFacade;
        private readonly IScanHistoryFacade _scanHistoryFacade;
        /// <summary>
        /// Holds the cart and price tag permissions and is null until InitializeAsync runs; items
        /// built while it is null get CanAddToCart false.
        /// </summary>
        private ProductDetailsInfo _productDetailsInfo;

        public ScanHistoryViewModel(IScanHistoryFacade scanHistoryFacade, ICartSyncFacade cartSyncFacade,
            IPriceLabelsSyncFacade priceLabelsSyncFacade, IApplicationElementsFactory applicationElementsFactory, IDialog dialog)
            : base(scanHistoryFacade)
        {
            _scanHistoryFacade = scanHistoryFacade;
            _priceLabelsSyncFacade = priceLabelsSyncFacade;
            _applicationElementsFactory = applicationElementsFactory;
            _dialog = dialog;
            _cartSyncFacade = cartSyncFacade;
            DeleteSelectedHistoryItemsCommand = new SafeAsyncCommand(DeleteSelectedHistoryItemsAsync);
            // Whether this command can run is worked out again each time
            // RaiseSelectionPropertiesChanged fires.
            AddSelectedItemsToCartCommand = new SafeAsyncCommand(AddSelectedItemsToCartAsync,
                CanAddSelectedItemsToCart);
            // Whether this command can run depends only on the price tag permission, not on what
            // is selected.
            AddSelectedItemsToPriceTagsCommand = new SafeAsyncCommand(AddSelectedItemsToPriceTagsAsync,CanAddSelectedItemsToPriceTags);
            SelectAllCommand = new SafeCommand(SelectAll);
            CancelSelectionCommand = new SafeCommand(CancelAllSelected);
            ToggleItemSelectionCommand = new SafeCommand<SelectableScanHistoryItemViewModel>(ToggleItemSelection);
        }

        public ISafeAsyncCommand DeleteSelectedHistoryItemsCommand { get; }
        
        public ISafeAsyncCommand AddSelectedItemsToCartCommand { get; }
        
        public ISafeAsyncCommand AddSelectedItemsToPriceTagsCommand { get; }

        public ISafeCommand SelectAllCommand { get; }
        
        public ISafeCommand CancelSelectionCommand { get; }
        
        public ISafeCommand<SelectableScanHistoryItemViewModel> ToggleItemSelectionCommand { get; }

        /// <summary>
        /// Selection mode is not stored but derived, so selecting one item turns it on and clearing
        /// the last one turns it off.
        /// </summary>
        public override bool IsSelectionMode => SelectedItemsCount > 0;

        public override string RemoveAllConfirmationTitle => Strings.DeleteAllVendorCodesFromHistoryText;

        public int SelectedItemsCount => SelectedItems.Count(item => item.IsSelected);
        
        /// <summary>
        /// OfType drops date title rows, so only product rows across all loaded pages are counted
        /// or acted on.
        /// </summary>
        private IEnumerable<SelectableScanHistoryItemViewModel> SelectedItems => PaginatedItemsCollection.OfType<SelectableScanHistoryItemViewModel>().Where(item => item.IsSelected);

        protected override async Task InitializeAsync()
        {
            _productDetailsInfo = _applicationElementsFactory.GetProductDetailsInfo();
            await base.InitializeAsync();
        }

        protected override async Task RefreshAsync()
        {
            // Selection is cleared before the base reload so no item stays selected after the
            // refresh.
            PaginatedItemsCollection.OfType<SelectableScanHistoryItemViewModel>().ForEach(item => item.IsSelected = false);
            await base.RefreshAsync();
            // These are raised after the base refresh so that bindings read the counts of the
            // reloaded collection.
            await RaisePropertyChanged(nameof(SelectedItems));
            await RaisePropertyChanged(nameof(SelectedItemsCount));
            await RaisePropertyChanged(nameof(IsSelectionMode));
        }
        
        /// <summary>
        /// Example: entities from day A, day A and day B, with a day A title already shown, give
        /// [A1, A2, title B, B1]; groups follow the order in which each day first appears.
        /// </summary>
        protected override IList<MvxItemViewModel> GetItemViewModelsCollection(IEnumerable<HistoryProductEntity> entities)
        {
            var vmCollection = entities.Select(entity =>
                    new SelectableScanHistoryItemViewModel(LocalizationFacade, entity, _productDetailsInfo?.CanAddToCart ?? false))
                .ToList();
            var result = new List<MvxItemViewModel>();
            var dateGroups = vmCollection
                .Select(vm => (DateTime?)vm.Entity?.DateOfCreation.Date)
                .Distinct()
                .ToList();

            foreach (var date in dateGroups)
            {
                var titleVm = PaginatedItemsCollection.OfType<DateTitleItemViewModel>()
                    .FirstOrDefault(vm => vm.Date.Date == date);
                if (titleVm == null)
                {
                    // An item with a null entity has a null date, so its title falls back to the
                    // current UTC time.
                    result.Add(new DateTitleItemViewModel(LocalizationFacade, date ?? DateTime.UtcNow));
                }
                // The nullable comparison puts items with a null entity into the null date group.
                var itemsByDate = vmCollection.Where(vm => (vm.Entity?.DateOfCreation.Date) == date).ToList();
                result.AddRange(itemsByDate);
            }

            return result;
        }

        protected override Task<PaginatedDataEntity<HistoryProductEntity>> GetPaginatedDataEntityAsync(int pageIndexToLoad = 0)
        {
            // The page size is fixed at 20 entities for each request.
            return _scanHistoryFacade.LoadDataAsync(pageIndexToLoad, 20);
        }

        protected override async Task SelectItemAsync(MvxItemViewModel itemViewModel)
        {
            // The base selection runs first, and then the tap is handled by mode.
            await base.SelectItemAsync(itemViewModel);
            if (itemViewModel is SelectableScanHistoryItemViewModel viewModel)
            {
                if (IsSelectionMode)
                {
                    // In selection mode a tap only toggles the item, and navigation is skipped.
                    ToggleItemSelectionCommand.Execute(viewModel);
                }
                else if (viewModel.Entity != null && !string.IsNullOrEmpty(viewModel.Entity.VendorCode))
                {
                    await NavigationManager.NavigateAsync<ProductDetailsRootViewModel, string>(viewModel.Entity.VendorCode);
                }
                else
                {
                    // Logs the product id of the bad row, then shows a generic error dialog after
                    // a 100 ms pause.
                    RenrilioLogger.Error(GetType(), $"Product entity is null or product with id='{viewModel.Entity?.ProductId}' has no vendor code");
                    await Task.Delay(100);
                    await _dialog.ShowAsync(Strings.ErrorTitle, Strings.UnknownExceptionErrorText, "Ок");
                }
            }
        }

        protected override async Task AddItemToCartAsync(SelectableScanHistoryItemViewModel selectableScanHistoryItemViewModel)
        {
            var entity = selectableScanHistoryItemViewModel.Entity;
            if (entity != null)
            {
                // Adds a quantity of 1 using the entity's own NdsTypeId, NdsValue and
                // IsForRequest; a null entity is ignored.
                await _cartSyncFacade.AddProductToCartAsync(entity, entity.NdsTypeId, entity.NdsValue, entity.IsForRequest, 1);
            }
        }
        
        protected override bool CanDelete(int index)
        {
            // Date titles and indexes out of range fail the pattern, so only history rows whose
            // CanRemoveAt is set can be deleted.
            return (GetElementAtSafe(index) is IScanHistoryItemViewModel vm) && vm.CanRemoveAt;
        }
        
        protected override bool CanAddHistoryItemToCart(int index)
        {
            // Only an explicit false blocks the add; a null info falls through to the item's own
            // flag.
            if (_productDetailsInfo?.CanAddToCart == false)
            {
                return false;
            }

            if (TryGetElementAtOrDefault(index, out SelectableScanHistoryItemViewModel vm) && vm is IScanHistoryItemViewModel itemViewModel)
            {
                return itemViewModel.CanAddHistoryItemToCart;
            }
            return false;
        }

        protected override void OnCollectionChangedAdd(PaginatedCollectionChangedEventArgs<HistoryProductEntity> args)
        {
            var addedEntities = args.NotifyCollectionChangedEventArgs.NewItems.Cast<HistoryProductEntity>().ToList();
            var vmCollection = GetItemViewModelsCollection(addedEntities);
            // A single added entity with a known position is inserted directly. Example:
            // entityIndex 3 with two shown titles dated on or after its day gives position 5. If
            // no title exists for its day, the new title goes in first and the item right after
            // it.
            if (addedEntities.Count == 1 && args.Entities.Contains(addedEntities.First()))
            {
                var entityIndex = args.Entities.IndexOf(addedEntities.First());
                var precedingTitlesCount = PaginatedItemsCollection.OfType<DateTitleItemViewModel>().Count(title => title.Date.Date >= addedEntities.First().DateOfCreation.Date);
                var targetInsertPosition = precedingTitlesCount == 0 ? entityIndex : entityIndex + precedingTitlesCount;
                for (var i = 0; i < vmCollection.Count; i++)
                {
                    PaginatedItemsCollection.Insert(targetInsertPosition + i, vmCollection[i]);
                }
                return;
            }

            // Batch adds, and entities not found in args.Entities, go through the base handling.
            base.OnCollectionChangedAdd(args);
        }

        protected override void OnCollectionChangedReset(PaginatedCollectionChangedEventArgs<HistoryProductEntity> args)
        {
            // Keeps only the entities for which CanDelete, checked at the entity's IndexOf
            // position, is false; IndexOf returns the first match, so duplicates share one index.
            // If GetActualArgs returns null, the reset is skipped.
            var collection = new SafeObservableCollection<HistoryProductEntity>(args.Entities.Where(entity => !CanDelete(args.Entities.IndexOf(entity))));
            var actualArgs = PaginatedItemsCollection.GetActualArgs(args, collection);
            if (actualArgs != null)
            {
                base.OnCollectionChangedReset(actualArgs);
            }
        }

        private void ToggleItemSelection(SelectableScanHistoryItemViewModel selectedItemViewModel)
        {
            selectedItemViewModel.IsSelected = !selectedItemViewModel.IsSelected;
            // Notifies bindings so the count, the mode and the cart command state follow the new
            // flag.
            RaiseSelectionPropertiesChanged();
        }
        

        private void CancelAllSelected()
        {
            PaginatedItemsCollection.OfType<SelectableScanHistoryItemViewModel>()
                .ForEach(item => item.IsSelected = false);
            RaiseSelectionPropertiesChanged();
        }

        private void SelectAll()
        {
            PaginatedItemsCollection.OfType<SelectableScanHistoryItemViewModel>()
                .ForEach(item => item.IsSelected = true);
            RaiseSelectionPropertiesChanged();
        }
        
        private void RaiseSelectionPropertiesChanged()
        {
            RaisePropertyChanged(nameof(SelectedItemsCount));
            RaisePropertyChanged(nameof(IsSelectionMode));
            // Only the cart command is refreshed, because it is the only one whose check reads the
            // selection.
            AddSelectedItemsToCartCommand.RaiseCanExecuteChanged();
        }

        private bool CanAddSelectedItemsToPriceTags()
        {
            return _productDetailsInfo?.CanAddToPriceTags ?? false;
        }
        
        private async Task AddSelectedItemsToPriceTagsAsync()
        {
            // Entities are captured before the await, and the selection is then cleared once the
            // facade call finishes.
            var scanHistoryEntities = SelectedItems.Select(item => item.Entity).ToList();
            await _priceLabelsSyncFacade.AddPriceTagsAsync(scanHistoryEntities);
            CancelSelectionCommand.Execute();
        }
        
        private async Task AddSelectedItemsToCartAsync()
        {
            // Items with a zero or negative price are skipped, and the rest are grouped by
            // VendorCode. Example: two selected X scans and one Y scan give two cart calls, X with
            // count 2 and Y with count 1, run concurrently by WhenAll.
            var groups = SelectedItems
                .Where(item => item.Price > 0)
                .Select(item => item.Entity)
                .GroupBy(entity => entity?.VendorCode);

            await Task.WhenAll(groups.Select(g =>
            {
                // The first entity of each group supplies the Nds values and the request flag for
                // the whole group.
                var firstGroupItem = g.First();
                return AddItemToCartAsync(firstGroupItem, firstGroupItem.NdsTypeId, 
                    firstGroupItem.NdsValue, firstGroupItem.IsForRequest, g.Count());
            }));
            
            CancelSelectionCommand.Execute();
        }
        
        private bool CanAddSelectedItemsToCart()
        {
            if (_productDetailsInfo?.CanAddToCart == false)
            {
                return false;
            }
            
            // All is true for an empty selection, so unless the permission is false the command
            // stays enabled with nothing selected.
            return SelectedItems.All(item => item.Price > 0);
        }
        
        private async Task AddItemToCartAsync(HistoryProductEntity historyProductEntity, long ndsTypeId, decimal ndsValue, bool isForRequest, int count = 1)
        {
            // Passes the count on so grouped duplicates become a single cart call with a larger
            // quantity.
            await _cartSyncFacade.AddProductToCartAsync(historyProductEntity, ndsTypeId, ndsValue, isForRequest, count);
        }

        private async Task DeleteSelectedHistoryItemsAsync()
        {
            // Ids are taken before the confirmation dialog opens, so the delete uses the selection
            // that was current when it was requested.
            var selectedItemsIds = SelectedItems.Select(item => item.Id).ToList();
            var result = await NavigationManager.NavigateAsync<YesNoConfirmationDialogViewModel, string, bool>(Strings.DeleteSelectedVendorCodesText);
            if (result)
            {
                await _scanHistoryFacade.RemoveItemsAsync(selectedItemsIds);
            }

            // The selection is cleared whether or not the user confirmed the delete.
            CancelSelectionCommand.Execute();
        }
    }
}
