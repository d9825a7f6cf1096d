/*
 * Drives a two-tab carousel: a category list and an order list for the selected category.
 * Initialization loads categories and filters from the online orders manager, then on the first
 * run prepares the child view models, or on later runs refreshes categories or only their counts.
 * It then reloads orders for a chosen category, builds the tab titles and picks the visible tab. A
 * category passed to Prepare steers only the next initialization and is then cleared.
 */
using RENRILIO.Commands;
using RENRILIO.ViewModel;
using RENRILIO.ViewModel.Abstract;
using RENRILIO.Platform;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Assistant.Extensions;
using Assistant.Exceptions;
using Assistant.Managers.OnlineOrders;
using Assistant.Resources;
using Assistant.ViewModel.Abstract;
using Assistant.ViewModel.OnlineOrders.Search;
using Assistant.Data.Enums.OnlineDocuments;
using Assistant.Data.Entities.Documents.Online;
using Assistant.Data.Entities.Documents.Online.Filtering;

namespace Assistant.ViewModel.OnlineOrders
{
    public class OnlineOrdersRootViewModel : CarouselViewModel<ChildViewModel>, IViewModel<OnlineOrderCategory?>
    {
        #region Static

        /// <summary>
        /// These indices must match the order of ChildViewModels built in the constructor,
        /// categories first and orders second.
        /// </summary>
        private const int MainTabIndex = 0;
        private const int OnlineDocumentListTabIndex = 1;

        #endregion


        #region Fields

        private readonly IOnlineOrdersManager _onlineOrdersManager;
        private readonly IDeviceInfo _deviceInfo;

        private int _pageIndex;
        /// <summary>
        /// Set in the constructor and cleared after the first InitializeAsync, so the child view
        /// models are set up only once.
        /// </summary>
        private bool _isFirstInit;

        /// <summary>
        /// Optional category that selects the first-load category and forces the orders tab; it is
        /// reset to null at the end of each InitializeAsync.
        /// </summary>
        private OnlineOrderCategory? _predefinedOnlineOrderCategory;
        private IList<OnlineOrderCategoryEntity> _categories;
        /// <summary>
        /// Cached after the first successful load, so later initializations skip the filters
        /// request.
        /// </summary>
        private OnlineOrderFiltersEntity _filtersEntity;

        #endregion

        #region Constructors

        public OnlineOrdersRootViewModel(IOnlineOrdersManager onlineOrdersManager, IDeviceInfo deviceInfo,
            Assistant.Facades.IOnlineOrderDocumentsSyncFacade onlineOrderDocumentsSyncFacade, Assistant.Managers.IUserContext userContext,
            RENRILIO.Dialog.IDialog dialog, Assistant.Providers.Dialog.IAssistantDialogProvider assistantDialog)
        {
            _onlineOrdersManager = onlineOrdersManager;
            _deviceInfo = deviceInfo;
            _isFirstInit = true;

            // The categories child gets a callback that re-runs this view model's
            // InitializeCommand, so a refresh from that child reloads counts and orders here.
            CategoriesViewModel = new OnlineOrderCategoriesViewModel(() => InitializeCommand.ExecuteAsync(), InitializeCommand);
            OrdersViewModel = new OnlineOrdersViewModel(onlineOrderDocumentsSyncFacade, onlineOrdersManager, userContext, dialog, assistantDialog);
            ChildViewModels = new List<ChildViewModel> { CategoriesViewModel, OrdersViewModel };

            GoToCategoriesCommand = new SafeCommand(GoToCategories);
            GoToOrdersCommand = new SafeCommand(GoToOrders);
            ShowInitialViewModelsCommand = new SafeAsyncCommand(ShowInitialChildViewModelsAsync);
            OpenBarcodeSearchCommand = new SafeAsyncCommand(OpenBarcodeSearchAsync);
        }

        #endregion

        #region Properties

        public OnlineOrderCategoriesViewModel CategoriesViewModel { get; }
        public OnlineOrdersViewModel OrdersViewModel { get; }

        public override int PageIndex
        {
            get => _pageIndex;
            set
            {
                // SetProperty returns true only on a real change, so the GoTo commands, which set
                // PageIndex back to the same index, do not recurse.
                if (SetProperty(ref _pageIndex, value))
                {
                    switch (_pageIndex)
                    {
                        case MainTabIndex:
                            GoToCategoriesCommand.Execute();
                            break;
                        case OnlineDocumentListTabIndex:
                            GoToOrdersCommand.Execute();
                            break;
                        default:
                            // Only the two tab indices are valid; any other value throws once it
                            // has been stored.
                            throw new System.ArgumentOutOfRangeException(nameof(PageIndex));
                    }
                }
            }
        }

        #endregion

        #region Commands

        public ISafeCommand GoToCategoriesCommand { get; }
        public ISafeCommand GoToOrdersCommand { get; }
        public ISafeAsyncCommand ShowInitialViewModelsCommand { get; }

        public ISafeAsyncCommand OpenBarcodeSearchCommand { get; }

        #endregion

        #region CollectionsAndDictionaries

        public override IList<ChildViewModel> ChildViewModels { get; }

        public Dictionary<int, string> TabTypes { get; private set; }

        #endregion

        public void Prepare(OnlineOrderCategory? parameter)
        {
            _predefinedOnlineOrderCategory = parameter;
        }

        /// <summary>
        /// Hands the most recently loaded categories to the categories child, which is null before
        /// the first InitializeAsync completes.
        /// </summary>
        protected override Task CallPrepareForChildViewModelsAsync()
        {
            CategoriesViewModel.Prepare(_categories);

            return Task.CompletedTask;
        }

        protected override async Task InitializeAsync()
        {
            // A null selection means the categories child has no chosen category yet, so the first
            // category is picked by GetFirstLoadCategory.
            var isFirstTimeDataLoad = CategoriesViewModel.SelectedItem == null;
            try
            {
                var categoriesTask = _onlineOrdersManager.GetOnlineOrdersCategoriesAsync();

                // Categories and, when not cached, filters are requested concurrently and awaited
                // together.
                var allTask = new List<Task> { categoriesTask };

                Task<OnlineOrderFiltersEntity> filtersTask = null;
                if (_filtersEntity == null)
                {
                    filtersTask = _onlineOrdersManager.GetOnlineOrdersFiltersAsync();
                    allTask.Add(filtersTask);
                }
                
                await Task.WhenAll(allTask);
                _categories = categoriesTask.Result;
                // Keeps an already cached filters entity; when filtersTask is null the result
                // stays unchanged.
                _filtersEntity ??= filtersTask?.Result;
            }
            catch (UserAccessDeniedException ex)
            {
                await ex.HandleAndNavigateAsync(NavigationManager);
                // On access denial the exception handles navigation and the rest of initialization
                // is skipped, leaving tabs and page index untouched.
                return;
            }

            if (_isFirstInit)
            {
                // On Android the categories are prepared directly and both children are navigated.
                // Elsewhere the base initialization runs.
                if (_deviceInfo.IsAndroid())
                {
                    CategoriesViewModel.Prepare(_categories);
                    await ShowInitialViewModelsCommand.ExecuteAsync(false);
                }
                else
                {
                    await base.InitializeAsync();
                }

                _isFirstInit = false;
            }
            else if (isFirstTimeDataLoad)
            {
                CategoriesViewModel.Prepare(_categories);            
                await CategoriesViewModel.InitializeCommand.ExecuteAsync(false);
            }
            else
            {
                // With an existing selection only the counts are refreshed, so the user's chosen
                // category survives a reload.
                CategoriesViewModel.UpdateCategoriesCount(_categories);
            }

            var tabTitle = isFirstTimeDataLoad
                ? GetFirstLoadCategory(_categories).Category.GetDescription()
                : CategoriesViewModel.SelectedItem.ToString();

            await OrdersViewModel.ReloadDataAsync(_filtersEntity, isFirstTimeDataLoad ? GetFirstLoadCategory(_categories) : CategoriesViewModel.SelectedItem.Entity);

            TabTypes = new Dictionary<int, string>
            {
                { MainTabIndex, Strings.OnlineOrdersMainTab },
                { OnlineDocumentListTabIndex, tabTitle }
            };

            await RaisePropertyChanged(nameof(TabTypes));
            // For example, on first load with no predefined category the main tab (0) is shown,
            // while with a predefined category, or on a later reload, the orders tab (1) is shown.
            PageIndex = isFirstTimeDataLoad && !_predefinedOnlineOrderCategory.HasValue
                ? MainTabIndex
                : OnlineDocumentListTabIndex;

            RaisePropertyChanged(nameof(PageIndex));
            // Cleared so a later refresh does not reapply the same predefined category.
            _predefinedOnlineOrderCategory = null;
        }

        protected override async Task ShowInitialChildViewModelsAsync()
        {
            // Both child view models are navigated concurrently, using the tab index constants to
            // pick them.
            var tasks = new List<Task>();
            tasks.AddRange(new[]
            {
                NavigationManager.NavigateAsync(ChildViewModels[MainTabIndex]),
                NavigationManager.NavigateAsync(ChildViewModels[OnlineDocumentListTabIndex])
            });

            await Task.WhenAll(tasks);
        }

        private void GoToCategories()
        {
            PageIndex = ChildViewModels.IndexOf(CategoriesViewModel);
        }

        private void GoToOrders()
        {
            PageIndex = ChildViewModels.IndexOf(OrdersViewModel);
        }

        private async Task OpenBarcodeSearchAsync()
        {
            await NavigationManager.NavigateAsync<OnlineOrderSearchViewModel>();
        }

        /// <summary>
        /// Prefers the predefined category when it is in the list, otherwise the first one. An
        /// empty list makes First throw InvalidOperationException.
        /// </summary>
        private OnlineOrderCategoryEntity GetFirstLoadCategory(IList<OnlineOrderCategoryEntity> categories)
        {
            if (_predefinedOnlineOrderCategory.HasValue)
            {
                return categories.FirstOrDefault(x => x.Category == _predefinedOnlineOrderCategory.Value) ?? categories.First();
            }

            return categories.First();
        }
    }
}
