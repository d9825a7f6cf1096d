/*
 * Shows one category of online orders as a paged list, loading pages through a sync facade with
 * filters and a sort order. ReloadDataAsync must run first: it stores the filter catalogue and
 * category, restores that category's saved sort, rebuilds the filter state from saved preferences,
 * clears the facade and re-runs initialization. Until then, page loads return empty. Sort and
 * filter choices are stored as JSON dictionaries keyed by category under two preference keys, so
 * each category keeps its own settings between reloads. Opening an order goes to its details page,
 * and a changed status, comment or selected SKU count reloads the whole list.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;

using RENRILIO.Commands;
using RENRILIO.Dialog;
using RENRILIO.Reporting;
using RENRILIO.ViewModel;
using RENRILIO.Exceptions;
using RENRILIO.Data.Entities;
using RENRILIO.Extensions;

using Newtonsoft.Json;
using Microsoft.Maui.Storage;

using Assistant.Data;
using Assistant.NavigationArgs;
using Assistant.Exceptions;
using Assistant.Resources;
using Assistant.Data.Entities.Documents.Sales;
using Assistant.Data.Entities.Documents.Online;
using Assistant.Data.Entities.Documents.Online.Sorting;
using Assistant.Data.Entities.Documents.Online.Filtering;
using Assistant.Data.Entities.Documents.Online.Details;

using Assistant.Facades;

using Assistant.Data.Enums.OnlineOrders;
using Assistant.Data.Enums.Filters;
using Assistant.Data.Enums.Catalog;
using Assistant.Data.Enums.OnlineDocuments;

using Assistant.Extensions.Filters;

using Assistant.Managers;
using Assistant.Managers.OnlineOrders;

using Assistant.Providers.Dialog;

using Assistant.ViewModel.Abstract.Documents.ContextActions;
using Assistant.ViewModel.OnlineOrders.Filtering;
using Assistant.ViewModel.OnlineOrders.Items;
using Assistant.ViewModel.OnlineOrders.Sorting;
using Assistant.ViewModel.OnlineOrders.Preview;
using Assistant.ViewModel.Abstract;

namespace Assistant.ViewModel.OnlineOrders
{
    /// <summary>
    /// Deleting is switched off for this list: CanDelete returns false and OnDeleteAsync does
    /// nothing. Order actions go through the context actions view model instead.
    /// </summary>
    public class OnlineOrdersViewModel : RemovableDocumentsPaginatedViewModel<
        OnlineOrderItemEntity, 
        IOnlineOrderDocumentsSyncFacade, 
        OnlineOrderFilteringStateViewModel, 
        OnlineOrdersSortStateViewModel, 
        OnlineOrderDocumentItemViewModel, 
        OnlineOrderDocumentItemViewModel, 
        OnlineOrderRequestQuickActions>
    {
        /// <summary>
        /// This is the same facade instance that is passed to the base class, so Clear here empties
        /// the data the base class pages over.
        /// </summary>
        private readonly IOnlineOrderDocumentsSyncFacade _onlineOrderDocumentsSyncFacade;

        private readonly IOnlineOrdersManager _onlineOrdersManager;
        private readonly IUserContext _userContext;

        private readonly IAssistantDialogProvider _assistantDialog;

        /// <summary>
        /// Both are null until ReloadDataAsync sets them. Several methods below dereference
        /// _categoryEntity without a check, so they require a prior reload.
        /// </summary>
        private OnlineOrderCategoryEntity _categoryEntity;
        private OnlineOrderFiltersEntity _filtersEntity;

        /// <summary>
        /// Created on first access and then reused, so every item's context menu shares one set of
        /// callbacks.
        /// </summary>
        private OnlineOrdersContextActionsAwareViewModel<OnlineOrderItemEntity> _contextActionsAwareViewModel;

        public override ContextActionsAwareViewModel<OnlineOrderItemEntity, OnlineOrderItemEntity, OnlineOrderRequestQuickActions> ContextActionsAwareViewModel
        {
            get
            {
                // The callbacks connect the actions back to this list. A status change reloads
                // with the current filters and category. Opening an item finds it by Id through
                // GetIndex, which expects the item to be in the loaded collection. The other
                // callbacks map between list positions and entities, and the last opens the
                // comment editor.
                return _contextActionsAwareViewModel ??= new OnlineOrdersContextActionsAwareViewModel<OnlineOrderItemEntity>(
                    Dialog,
                    _assistantDialog,
                    _userContext,
                    _onlineOrdersManager,
                    _onlineOrderDocumentsSyncFacade,
                    async (state, entity, index) => { await ReloadDataAsync(_filtersEntity, _categoryEntity); },
                    async (item) => { await SelectItemAsync(PaginatedItemsCollection[GetIndex(item)]); },
                    (index) => PaginatedItemsCollection.ElementAt(index).Entity,
                    (entity) => GetIndex(entity),
                    EditCommentFunc);
            }
        }

        public OnlineOrdersViewModel(
            IOnlineOrderDocumentsSyncFacade onlineOrderDocumentsSyncFacade,
            IOnlineOrdersManager onlineOrdersManager,
            IUserContext userContext,
            IDialog dialog,
            IAssistantDialogProvider assistantDialog)
            : base(onlineOrderDocumentsSyncFacade, dialog)
        {
            _onlineOrderDocumentsSyncFacade = onlineOrderDocumentsSyncFacade;

            _onlineOrdersManager = onlineOrdersManager;
            _userContext = userContext;

            _assistantDialog = assistantDialog;
        }

        /// <summary>
        /// Reloads online orders list data async
        /// </summary>
        /// <param name="filtersEntity">Filters entity</param>
        /// <param name="categoryEntity">Category entity</param>
        public async Task ReloadDataAsync(OnlineOrderFiltersEntity filtersEntity, OnlineOrderCategoryEntity categoryEntity)
        {
            // The new filters and category are stored first, because ResetFilterValuesToDefault
            // and the later page load read these fields.
            _categoryEntity = categoryEntity;
            _filtersEntity = filtersEntity;
            var savedSort = GetSavedSort();
            // A category with no stored entry falls back to sorting by Aot, descending. A stored
            // entry that deserialized as null gets the same defaults field by field.
            if (_categoryEntity != null && savedSort.TryGetValue(_categoryEntity.Category, out var valueSort))
            {
                SortStateViewModel = new OnlineOrdersSortStateViewModel(valueSort?.SortBy ?? OnlineOrderSortBy.Aot, valueSort?.Direction ?? SortOrder.Desc);
            }
            else
            {
                SortStateViewModel = new OnlineOrdersSortStateViewModel(OnlineOrderSortBy.Aot, SortOrder.Desc);
            }
            ResetFilterValuesToDefault();
            // Emptying the facade before initializing keeps pages from the previous category or
            // filters out of the new list.
            _onlineOrderDocumentsSyncFacade.Clear();
            await InitializeCommand.ExecuteAsync(false);
        }

        /// <summary>
        /// Refresh items collection
        /// </summary>
        protected override async Task RefreshAsync()
        {
            // Clearing happens before the connectivity check, so the list is emptied even when the
            // refresh then fails.
            _onlineOrderDocumentsSyncFacade.Clear();
            RenrilioLogger.Trace(GetType(), message: nameof(RefreshAsync));

            if (ConnectivityService.IsInternetConnected)
            {
                // Initialization runs on the thread pool, so loading does not run on the calling
                // thread.
                await Task.Run(async () =>
                {
                    await InitializeAsync();
                });
            }
            else
            {
                RenrilioLogger.Warn<PageViewModel>("Refresh can't be executed if device is not connected to internet.");

                // The exception carries an empty message, so callers must handle it by type.
                throw new NoInternetException(string.Empty, GetType());
            }
        }

        [Obsolete("Delete operation for Online Order document is not used")]
        protected override void OnDeleteAsync(OnlineOrderDocumentItemViewModel itemViewModel, CancellationToken cancellationToken) { }

        /// <summary>
        /// The details page returns an OnlineOrderDetailsEntity, or null when it closes without a
        /// result. Only a returned entity is compared against the item.
        /// </summary>
        protected override async Task SelectItemAsync(OnlineOrderDocumentItemViewModel itemViewModel)
        {
            await base.SelectItemAsync(itemViewModel);

            var navArgs = new DocumentDetailsNavigationArgs<
                                  OnlineOrderItemEntity,
                                  OnlineOrderRequestQuickActions>(itemViewModel.Entity);
            
            var result = await NavigationManager.NavigateAsync<
                                     OnlineOrderDocumentDetailsViewModel,
                                     DocumentDetailsNavigationArgs<
                                         OnlineOrderItemEntity,
                                         OnlineOrderRequestQuickActions>,
                                     OnlineOrderDetailsEntity>(navArgs);
            if (result != null)
            {
                await UpdateItemViewModelAsync(itemViewModel, new OnlineOrderItemEntity(result));
            }
        }

        protected override IList<OnlineOrderDocumentItemViewModel> GetItemViewModelsCollection(IEnumerable<OnlineOrderItemEntity> entities)
        {
            // Without a category the items are built for the New category. Each item's status
            // change goes back through the shared context actions view model.
            return entities.Select(entity => 
                new OnlineOrderDocumentItemViewModel(
                           entity,
                           ContextActionsAwareViewModel.CreateContextMenuCommand,
                           async (itemEntity, actions) => { await ContextActionsAwareViewModel.ExecuteChangeDocumentStatusAsync(itemEntity, actions); },
                           LocalizationFacade,
                           _categoryEntity?.Category ?? OnlineOrderCategory.New)
            ).ToList();
        }

        protected override async Task<PaginatedDataEntity<OnlineOrderItemEntity>> GetPaginatedDataEntityAsync(int pageIndexToLoad = 0)
        {
            try
            {
                // Loads before ReloadDataAsync has supplied filters and a category yield an empty
                // page and make no facade call.
                if (_filtersEntity == null || _categoryEntity == null)
                {
                    return PaginatedDataEntity<OnlineOrderItemEntity>.Empty();
                }

                var filterProperties = GetFilterValues();

                // No request is sent when no filter values exist, for example when the category
                // has no pinned filters and none are applied.
                if (filterProperties.IsNotEmpty())
                {
                    var sortEntity = new CustomSortEntity(SortStateViewModel.SortBy, SortStateViewModel.SortOrder);

                    var filter = new OnlineOrderFilterEntity(filterProperties, sortEntity);

                    // The current sort is written for this category on every load, so a sort
                    // chosen on the sort page is kept for the next ReloadDataAsync.
                    var savedSort = GetSavedSort();
                    savedSort[_categoryEntity.Category] = sortEntity;
                    Preferences.Set("OnlineOrderSortKey", JsonConvert.SerializeObject(savedSort));

                    // Loaded orders go into the facade, 20 per page. This method returns an empty
                    // entity in every path.
                    await _onlineOrderDocumentsSyncFacade.LoadFilteredDataAsync(filter, pageIndexToLoad, 20);
                }

                return PaginatedDataEntity<OnlineOrderItemEntity>.Empty();
            }
            catch (BadRequestException ex)
            {
                await Dialog.ShowAsync(Strings.ErrorTitle, ex.Message, "Ок");

                // The stored date filters for this category are removed, so the next reload starts
                // without the date range that led to the rejected request.
                ClearSavedFiltersDate();
                
                return PaginatedDataEntity<OnlineOrderItemEntity>.Empty();
            }
        }

        protected override Task StartSearchAsync()
        {
            return default(Task);
        }

        protected override async Task<OnlineOrderFilteringStateViewModel> GetFilteringStateViewModelResultAsync()
        {
            // The filter page gets a deep copy, so edits made there do not touch the current state
            // unless a result comes back.
            var result = await NavigationManager.NavigateAsync<
                OnlineOrderFilteringViewModel,
                OnlineOrderFilteringStateViewModel,
                OnlineOrderFilteringStateViewModel>(FilteringStateViewModel.DeepCopy());

            // A null result means the page closed without applying anything. Nothing is saved in
            // that case.
            if (result == null)
            {
                return result;
            }

            // This needs _categoryEntity to be set; applied filters are saved only under the
            // current category.
            var filters = GetSavedFilters();
            filters[_categoryEntity.Category] = result.AppliedFilters;
            Preferences.Set("OnlineOrderFiltersKey", JsonConvert.SerializeObject(filters));

            return result;
        }

        protected override async Task<OnlineOrdersSortStateViewModel> GetSortStateViewModelResultAsync()
        {
            // The sort page gets a fresh copy of the current sort rather than the live state
            // object.
            var args = new OnlineOrdersSortStateViewModel(SortStateViewModel.SortBy, SortStateViewModel.SortOrder);
            return await NavigationManager.NavigateAsync<OnlineOrdersSortViewModel, OnlineOrdersSortStateViewModel, OnlineOrdersSortStateViewModel>(args);
        }

        protected override bool CanDelete(int index) => false;

        protected override async Task<PaginatedDataEntity<OnlineOrderDocumentItemViewModel>> FetchDataAsync(int pageIndexToLoad = 0)
        {
            var result = await base.FetchDataAsync(pageIndexToLoad);

            // Lets the sort command re-check whether it can run now that a page has loaded.
            OpenSortCommand.RaiseCanExecuteChanged();

            return result;
        }

        protected override void UpdateIsCustomFilterAppliedState(OnlineOrderFilteringStateViewModel newFilteringStateViewModel)
        {
            // A null new state falls back to the current FilteringStateViewModel's flag.
            IsCustomFilterApplied = newFilteringStateViewModel?.IsFilterApplied ?? FilteringStateViewModel.IsFilterApplied;
        }

        private async Task UpdateItemViewModelAsync(OnlineOrderDocumentItemViewModel itemViewModel, OnlineOrderItemEntity editedOnlineOrderDocumentEntity)
        {
            // Any difference in these four fields reloads the whole list rather than updating the
            // single item. Other edited fields leave the list as it is.
            if (itemViewModel.Entity.Status != editedOnlineOrderDocumentEntity?.Status ||
                itemViewModel.Entity.Comment != editedOnlineOrderDocumentEntity?.Comment ||
                itemViewModel.Entity.Comment1C != editedOnlineOrderDocumentEntity?.Comment1C ||
                itemViewModel.Entity.SkuSelectedCount != editedOnlineOrderDocumentEntity?.SkuSelectedCount)
            {
                await ReloadDataAsync(_filtersEntity, _categoryEntity);
            }
        }

        /// <summary>
        /// The request filters are built from the category's pinned filters, plus any filters the
        /// user applied.
        /// </summary>
        private IList<FilterPropertyEntity> GetFilterValues()
        {
            List<FilterPropertyEntity> filterProperties = new List<FilterPropertyEntity>();

            var savedCategoryFilters = _filtersEntity?.Categories
                                .FirstOrDefault(c => c.Category == _categoryEntity?.Category);
            
            var availableFilters = _filtersEntity?.Filters;

            // An empty list is returned when the category has no entry in the catalogue or the
            // catalogue has no filters. GetPaginatedDataEntityAsync then skips loading.
            if (savedCategoryFilters is null || availableFilters is null || availableFilters.IsEmpty())
            {
                return filterProperties;
            }

            foreach (var categoryPinnedFilter in savedCategoryFilters.PinnedFilters)
            {
                // Pinned filters are matched by Id but sent under the filter's Name. Pinned
                // filters whose Id is not in the catalogue are skipped.
                var existFilter = availableFilters.FirstOrDefault(filter => filter.Id == categoryPinnedFilter.Key);
                if (existFilter != null)
                {
                    // Bool filters store numbers, and each number becomes one property. Values [1,
                    // 0] give two properties on the same name, true and false.
                    if (existFilter.ValueType == FilterValueType.Bool)
                    {
                        foreach (var categoryPinnedFilterValue in categoryPinnedFilter.Values)
                        {
                            filterProperties.Add(new FilterPropertyEntity(existFilter.Name, categoryPinnedFilterValue != 0));
                        }
                    }
                    else
                    {
                        foreach (var categoryPinnedFilterValue in categoryPinnedFilter.Values)
                        {
                            filterProperties.Add(new FilterPropertyEntity(existFilter.Name, categoryPinnedFilterValue));
                        }
                    }
                }
            }

            if (FilteringStateViewModel.AppliedFilters.Any())
            {
                // The selected date-time entry is left out because it only records which date
                // preset was picked; the dates themselves travel as DateFrom and DateTo.
                filterProperties.AddRange(FilteringStateViewModel.AppliedFilters.Where(filter => filter.Key != nameof(OnlineOrdersFilter.OnlineOrdersSelectedDateTime)));
            }

            return filterProperties;
        }

        private void ResetFilterValuesToDefault()
        {
            var savedFilters = GetSavedFilters();
            List<FilterPropertyEntity> filtersTo = new List<FilterPropertyEntity>();

            // Saved filters are used only when both the category and the catalogue are known and
            // the category has a saved entry. Otherwise the state starts with no applied filters.
            if (_categoryEntity != null && _filtersEntity != null && savedFilters.TryGetValue(_categoryEntity.Category, out var filters))
            {
                var filtersForClear = new[] {
                    nameof(OnlineOrdersFilter.OnlineOrdersSelectedDateTime),
                    nameof(DatesFilterValueEntity.DateFrom),
                    nameof(DatesFilterValueEntity.DateTo),
                };

                // A saved filter is kept only if its key is a current catalogue filter name or one
                // of the three date keys. Filters that the server no longer offers are dropped.
                var actualFilterProps = _filtersEntity.Filters.Select(f => f.Name).ToList();
                actualFilterProps.AddRange(filtersForClear);

                var appliedFilters = UpdateAppliedFiltersDate(filters.Where(f => actualFilterProps.Contains(f.Key)).ToList());

                filtersTo.AddRange(appliedFilters);
            }

            // Pinned filters of the current category are passed on, or an empty array when the
            // category is missing from the catalogue.
            var availableCategory = _filtersEntity?.Categories
                                    .FirstOrDefault(c => c.Category == _categoryEntity?.Category);

            FilteringStateViewModel = new OnlineOrderFilteringStateViewModel(
                _filtersEntity,
                filtersTo,
                availableCategory?.PinnedFilters ?? Array.Empty<PinnedFilterEntity>());

            UpdateIsCustomFilterAppliedState(FilteringStateViewModel);
        }

        private IDictionary<OnlineOrderCategory, IList<FilterPropertyEntity>> GetSavedFilters()
        {
            // An empty stored string means nothing has been saved yet.
            var savedFilters = Preferences.Get("OnlineOrderFiltersKey", string.Empty);
            if (savedFilters.IsNotEmpty())
            {
                try
                {
                    // A stored JSON null gives an empty dictionary, so callers can index into the
                    // result without a null check.
                    return JsonConvert.DeserializeObject<IDictionary<OnlineOrderCategory, IList<FilterPropertyEntity>>>(savedFilters)
                               ?? new Dictionary<OnlineOrderCategory, IList<FilterPropertyEntity>>();
                }
                catch (Exception e)
                {
                    // Unreadable stored JSON is deleted, so the next read starts from an empty
                    // dictionary.
                    Console.WriteLine(e);
                    Preferences.Remove("OnlineOrderFiltersKey");
                    return new Dictionary<OnlineOrderCategory, IList<FilterPropertyEntity>>();
                }
            }
            return new Dictionary<OnlineOrderCategory, IList<FilterPropertyEntity>>();
        }

        /// <summary>
        /// Recomputes the saved date range so that a relative preset still points at the right
        /// dates on a later reload.
        /// </summary>
        private List<FilterPropertyEntity> UpdateAppliedFiltersDate(List<FilterPropertyEntity> appliedFilters)
        {
            if (appliedFilters is null || appliedFilters.IsEmpty())
            {
                return new List<FilterPropertyEntity>();
            }

            // Only the first Date-type catalogue filter is used. The list is returned as it is
            // unless that filter is a DateTime range.
            var dateRangeFilter = _filtersEntity?.Filters.FirstOrDefault(v => v.ValueType == FilterValueType.Date);

            if (dateRangeFilter is not RangeFilterItemEntity<DateTime, TimeSpan> dateRange)
            {
                return appliedFilters;
            }

            var dateFrom = appliedFilters.FirstOrDefault(filter => filter.Key == "DateFrom");
            var dateTo = appliedFilters.FirstOrDefault(filter => filter.Key == "DateTo");
            var savedDateRange = appliedFilters.FirstOrDefault(filter => filter.Key == nameof(OnlineOrdersFilter.OnlineOrdersSelectedDateTime));

            // All three date entries are needed; if any is missing, nothing is recomputed.
            if (dateFrom is null || dateTo is null || savedDateRange is null)
            {
                return appliedFilters;
            }

            // The preset entry must hold an integer, which is cast to DateFilterType; any other
            // value makes int.Parse throw.
            var selected = int.Parse(savedDateRange.Value.ToString());
            var maxDateRange = new DateTimeOffsetRange(
                dateRange.Settings.Range.From.Value.Date,
                dateRange.Settings.Range.To.Value.Date
            );

            var savedDate = new DateTimeOffsetRange(
                Convert.ToDateTime(dateFrom.Value).Date,
                Convert.ToDateTime(dateTo.Value).Date
            );

            // If the saved start is earlier than the filter's Min date, the preset is computed
            // over the full allowed range instead of the saved range.
            var updatedDateRange = ((DateFilterType)selected).GetDateTimeOffsetRange(
                savedDate.From.Date < dateRange.Settings.Min.Date
                    ? maxDateRange
                    : savedDate);

            // Each old date entry is replaced by a new one at the end of the list, formatted as
            // yyyy-MM-dd.
            appliedFilters.Remove(dateFrom);
            appliedFilters.Add(new FilterPropertyEntity("DateFrom", updatedDateRange.From.ToString("yyyy-MM-dd")));

            appliedFilters.Remove(dateTo);
            appliedFilters.Add(new FilterPropertyEntity("DateTo", updatedDateRange.To.ToString("yyyy-MM-dd")));

            return appliedFilters;
        }

        private IDictionary<OnlineOrderCategory, CustomSortEntity> GetSavedSort()
        {
            // This follows the same read, fallback and cleanup pattern as GetSavedFilters, but
            // under the sort key.
            var savedSort = Preferences.Get("OnlineOrderSortKey", string.Empty);
            if (savedSort.IsNotEmpty())
            {
                try
                {
                    return JsonConvert.DeserializeObject<IDictionary<OnlineOrderCategory, CustomSortEntity>>(savedSort)
                           ?? new Dictionary<OnlineOrderCategory, CustomSortEntity>();
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                    Preferences.Remove("OnlineOrderSortKey");
                    return new Dictionary<OnlineOrderCategory, CustomSortEntity>();
                }
            }
            return new Dictionary<OnlineOrderCategory, CustomSortEntity>();
        }

        private void ClearSavedFiltersDate()
        {
            var savedFilters = GetSavedFilters();

            // Only the current category's entry changes, and only the first entry for each of the
            // three date keys is removed. Other categories are saved back unchanged.
            if (savedFilters.TryGetValue(_categoryEntity.Category, out var filters))
            {
                var dateFrom = filters.FirstOrDefault(filter => filter.Key == "DateFrom");
                var dateTo = filters.FirstOrDefault(filter => filter.Key == "DateTo");
                var dateRange = filters.FirstOrDefault(filter => filter.Key == nameof(OnlineOrdersFilter.OnlineOrdersSelectedDateTime));

                if (dateFrom != null)
                {
                    filters.Remove(dateFrom);
                }
                if (dateTo != null)
                {
                    filters.Remove(dateTo);
                }
                if (dateRange != null)
                {
                    filters.Remove(dateRange);
                }

                savedFilters[_categoryEntity.Category] = filters;
                Preferences.Set("OnlineOrderFiltersKey", JsonConvert.SerializeObject(savedFilters));
            }
        }

        private Task<string> EditCommentFunc(string comment, bool isRequired)
        {
            // Opens the comment dialog with the current text and a required flag, and returns
            // whatever string that page gives back.
            return NavigationManager.NavigateAsync<OnlineOrderCommentDialogViewModel, (string, bool), string>((comment, isRequired));
        }

        private int GetIndex(OnlineOrderItemEntity entity)
        {
            var result = -1;

            // This is a linear scan by Id, so it finds items even when the entity instance
            // differs. It returns -1 when no loaded item matches.
            foreach (var item in PaginatedItemsCollection)
            {
                if (item.Entity.Id == entity.Id)
                {
                    result = PaginatedItemsCollection.IndexOf(item);
                    break;
                }
            }

            return result;
        }
    }
}
