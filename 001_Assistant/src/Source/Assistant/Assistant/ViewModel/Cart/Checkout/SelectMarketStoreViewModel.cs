/*
 * Lists the stores of one market and returns the tapped one as the page result. Prepare takes the
 * market id and the currently selected store id. InitializeAsync loads the stores through
 * IOrdersManager once and builds item view models from them, marking the preselected store. Typing
 * a search query rebuilds the list from the loaded stores, and selecting an item closes the page
 * with its MarketStoreEntity.
 */
using Assistant.Collections;
using Assistant.Data.Entities.Documents.Sales;
using Assistant.Managers;
using Assistant.ViewModel.Abstract;
using RENRILIO.Commands;
using RENRILIO.Extensions;
using RENRILIO.ViewModel;
using RENRILIO.ViewModel.Abstract;

namespace Assistant.ViewModel.Cart.Checkout
{
    public class SelectMarketStoreViewModel: PageViewModel<(long? marketId, long? storeId), MarketStoreEntity>
    {
        private readonly IOrdersManager _ordersManager;
        
        private string? _searchQuery;

        public SelectMarketStoreViewModel(IOrdersManager ordersManager)
        {
            _ordersManager = ordersManager;
            
            SelectStoreCommand = new SafeAsyncCommand<MarketStoreItemViewModel>(OnItemSelected);
            Items = new SafeObservableCollection<MarketStoreItemViewModel>();
        }

        public ISafeAsyncCommand<MarketStoreItemViewModel> SelectStoreCommand { get; }

        public SafeObservableCollection<MarketStoreItemViewModel> Items { get; }
        
        public string? SearchQuery
        {
            get => _searchQuery;

            set
            {
                // A changed, non-empty query keeps the stores whose Name contains it, ignoring
                // case, so "cen" matches "Central". Otherwise the full loaded list is rebuilt.
                if (SetProperty(ref _searchQuery, value) && !string.IsNullOrEmpty(value) && _marketStores.IsNotEmpty())
                {
                    GetItemViewModelsCollection(_marketStores!.Where(s => s.Name.Contains(value, StringComparison.InvariantCultureIgnoreCase)).ToList());
                }
                else
                {
                    GetItemViewModelsCollection(_marketStores!);
                }
            }
        }
        
        /// <summary>
        /// Must run before InitializeAsync, which loads stores for _marketId and marks
        /// _selectedStoreId.
        /// </summary>
        public override void Prepare((long? marketId, long? storeId) parameter)
        {
            _marketId = parameter.marketId;
            _selectedStoreId = parameter.storeId;
        }
        
        private IList<MarketStoreEntity>? _marketStores;
        
        protected override async Task InitializeAsync()
        {
            // The finally block returns the state to Loaded even when loading throws, so the
            // loading indicator always ends.
            ViewModelState = ViewModelState.Loading;
            try
            {
                _marketStores = await _ordersManager.GetMarketStoresAsync(_marketId);
                await GetItemViewModelsCollection(_marketStores);
            }
            finally
            {
                ViewModelState = ViewModelState.Loaded;
            }
        }

        /// <summary>
        /// Replaces the whole contents of Items. Each item is marked selected when its Id equals
        /// the preselected store id, and highlights the current SearchQuery.
        /// </summary>
        private async Task GetItemViewModelsCollection(IEnumerable<MarketStoreEntity> entities)
        {
            await Items.ReplaceWithAsync(entities
                                         .Select(store =>
                                         {
                                             var storeVM = new MarketStoreItemViewModel(
                                                 store,
                                                 store.Id == _selectedStoreId);
                                             storeVM.HighlightSearchQuery(SearchQuery);
                                             return storeVM;
                                         }));
        }

        private async Task OnItemSelected(MarketStoreItemViewModel itemViewModel)
        {
            // Closes the page and returns the chosen store entity to the caller.
            await NavigationManager.CloseAsync(this, itemViewModel.Entity);
        }

        private long? _marketId;
        private long? _selectedStoreId;
    }
}
