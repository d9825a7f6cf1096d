/*
 * Turns the online-order filter definitions held in the filtering state into expandable category
 * view models, and reads the user's choices back out as a list of applied filter properties.
 * Categories are built from each filter's value type. Hidden and pinned filters are left out of
 * the editable categories, and pinned filters appear only as chips. InitFiltersFromState pushes
 * the saved applied filters back onto the category items. GetCurrentFilteringStateViewModel does
 * the reverse, and ProduceSelectedFilters turns both the pinned filters and the current item
 * selections into chips. ResetFilters shows the order these steps need: reset the state, rebuild
 * the categories, restore selections, then reload the chips.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assistant.Data;
using Assistant.Data.Entities.Documents.Online.Filtering;
using Assistant.Data.Entities.Organization;
using Assistant.Data.Enums.Catalog;
using Assistant.Data.Enums.Filters;
using Assistant.Data.Enums.OnlineDocuments;
using Assistant.Data.Enums.OnlineOrders;
using Assistant.Extensions;
using Assistant.Extensions.Filters;
using Assistant.Resources;
using Assistant.ViewModel.Abstract;
using Assistant.ViewModel.Abstract.Documents.Filtering.Items;
using Assistant.ViewModel.Documents.Filtering;
using Assistant.ViewModel.Documents.Filtering.New;
using RENRILIO.Dialog;
using RENRILIO.ViewModel;
using Assistant.Data.Dtos.Documents.Online.Filtering;
using RENRILIO.Extensions;
using Assistant.ViewModel.Abstract.Documents.Filtering;
using Assistant.Managers.OnlineOrders.Filtering;

namespace Assistant.ViewModel.OnlineOrders.Filtering
{
    public class OnlineOrderFilteringViewModel : FilteringViewModelBase<OnlineOrderFilteringStateViewModel>
    {
        /// <summary>
        /// Used only when building colleague filter items for the External value type.
        /// </summary>
        private readonly IColleaguesManager _colleaguesManager;

        public OnlineOrderFilteringViewModel(IDialog dialog, IColleaguesManager colleaguesManager) : base(dialog)
        {
            _colleaguesManager = colleaguesManager;
        }

        /// <summary>
        /// The document types, composite states and author passed in are ignored; the result is
        /// always an empty state object.
        /// </summary>
        protected override OnlineOrderFilteringStateViewModel InstantiateFilteringStateViewModel(IList<DocumentType> types, IList<DocumentCompositeState> states, Author authorType)
        {
            return new OnlineOrderFilteringStateViewModel();
        }

        /// <summary>
        /// Rebuilds FilteringCategories from scratch on every call, so any selection previously
        /// held in the item view models is replaced by the IsSelected flags stored on the filter
        /// entities.
        /// </summary>
        protected override void InitCategories()
        {
            var categories = new List<ExpandableFilterItemViewModel>();

            // With no filter list, FilteringCategories becomes an empty list rather than null, so
            // later loops over it simply do nothing.
            if (FilteringStateViewModel?.OnlineOrderFilters?.Filters == null)
            {
                FilteringCategories = categories;
                return;
            }

            // Pinned filters are matched by their Key against each filter's Id; a match keeps that
            // filter out of the editable categories.
            var pinnedFilters = FilteringStateViewModel.PinnedFilters.Select(pinned => pinned.Key).ToArray();

            foreach (var filter in FilteringStateViewModel.OnlineOrderFilters.Filters)
            {
                if (filter.IsHide || pinnedFilters.Contains(filter.Id))
                {
                    continue;
                }

                switch (filter.ValueType)
                {
                    case FilterValueType.Date:
                        // A Date filter whose entity is not a DateTime/TimeSpan range is skipped,
                        // so no date category is created for it.
                        if (!(filter is RangeFilterItemEntity<DateTime, TimeSpan> rangeFilterItemEntity))
                        {
                            continue;
                        }

                        var dateFilterViewModel = new NewDateFilterItemViewModel(
                            rangeFilterItemEntity,
                            LocalizationFacade,
                            Dialog,
                            FilterItemSelectedCommand);

                        // Only the date part of each range bound is passed, so any time of day on
                        // the stored bounds is dropped.
                        dateFilterViewModel.SetDateTimeRange(rangeFilterItemEntity.Settings.Range.From.Value.Date, rangeFilterItemEntity.Settings.Range.To.Value.Date);
                        // The category's property name is the filter's Name; later methods match
                        // applied filters and entities against this name.
                        categories.Add(new ExpandableFilterItemViewModel(new[] { dateFilterViewModel }, Strings.FilteringDate, filter.Name, filter.PropertyValueType));
                        break;
                    case FilterValueType.Enum:
                        // A PropertyValueType outside the three listed cases leaves the title
                        // empty and the option list empty, but the category is still added.
                        var editCategoryTitle = string.Empty;
                        FilterSelectableTypeItemViewModel[] enumValues = Array.Empty<FilterSelectableTypeItemViewModel>();
                        switch (filter.PropertyValueType)
                        {
                            case FilterPropertyValueType.Statuses:
                                // Enum members whose description equals their own name, ignoring
                                // case, are dropped, so only members with a distinct description
                                // become options. Each option's Id is the member's integer value,
                                // and its selection comes from the stored entity item.
                                enumValues = (filter as ListFilterItemEntity<OnlineOrderDocumentStatus>).Values
                                    .Where(enumItem => !enumItem.Value.ToString().Equals(enumItem.Value.GetDescription(), StringComparison.OrdinalIgnoreCase))
                                    .Select(enumItem => new FilterSelectableTypeItemViewModel((int)enumItem.Value, enumItem.Value.GetDescription()) { IsSelected = enumItem.IsSelected })
                                    .ToArray();
                                editCategoryTitle = Strings.FilteringDocumentStatus;
                                break;
                            case FilterPropertyValueType.StatusesCvz:
                                enumValues = (filter as ListFilterItemEntity<OnlineOrderCvzStatus>).Values
                                .Where(enumItem => !enumItem.Value.ToString().Equals(enumItem.Value.GetDescription(), StringComparison.OrdinalIgnoreCase))
                                .Select(enumItem => new FilterSelectableTypeItemViewModel((int)enumItem.Value, enumItem.Value.GetDescription()) { IsSelected = enumItem.IsSelected })
                                .ToArray();
                                editCategoryTitle = Strings.FilteringDocumentStatusCvz;
                                break;
                            case FilterPropertyValueType.PaymentStatuses:
                                enumValues = (filter as ListFilterItemEntity<OnlineOrderPaymentStatus>).Values
                                    .Where(enumItem => !enumItem.Value.ToString().Equals(enumItem.Value.GetDescription(), StringComparison.OrdinalIgnoreCase))
                                    .Select(enumItem => new FilterSelectableTypeItemViewModel((int)enumItem.Value, enumItem.Value.GetDescription()) { IsSelected = enumItem.IsSelected })
                                    .ToArray();
                                editCategoryTitle = Strings.FilteringDocumentPaymentStatus;
                                break;
                        }

                        categories.Add(new ExpandableFilterItemViewModel(enumValues, editCategoryTitle, filter.Name, filter.PropertyValueType));
                        break;
                    case FilterValueType.Bool:
                        string subTitle = string.Empty;
                        string valueToString = string.Empty;
                        // Each known Bool filter name picks a short subtitle and an option label.
                        // Any other name leaves both strings empty, and the category is still
                        // added with one option.
                        var valueCategory = filter as BoolFilterItemEntity;

                        switch (valueCategory.Name)
                        {
                            case "IsAotOnly":
                                subTitle = Strings.AOTShort;
                                valueToString = Strings.OnlyAOTString;
                                break;
                            case "HasRefusal":
                                subTitle = Strings.HasRefusalShort;
                                valueToString = Strings.OnlyHasRefusalString;
                                break;
                            case "Cancelled":
                                subTitle = Strings.CancelledShort;
                                valueToString = Strings.OnlyCancelledString;
                                break;
                            case "Outstanded":
                                subTitle = Strings.OutstandedShort;
                                valueToString = Strings.OnlyOutstandedString;
                                break;
                            case "OutstandedCvz":
                                subTitle = Strings.OutstandedCvzShort;
                                valueToString = Strings.OnlyOutstandedCvzString;
                                break;
                        }

                        // A Bool category always holds exactly one option, carrying the entity
                        // value's Id and selection.
                        categories.Add(new ExpandableFilterItemViewModel(
                            new[] { new FilterSelectableTypeItemViewModel(valueCategory.Value.Id, valueToString) { IsSelected = valueCategory.Value.IsSelected } },
                            subTitle, valueCategory.Name, valueCategory.PropertyValueType));
                        break;
                    case FilterValueType.External:
                        var externalThis = filter as ExternalFilterItemEntity;
                        var externalName = string.Empty;
                        // Author and CVZ assignee filters get fixed localized titles; any other
                        // external filter uses its own Name as the title.
                        switch (externalThis.PropertyValueType)
                        {
                            case FilterPropertyValueType.AuthorId:
                                externalName = Strings.ColleagueString;
                                break;
                            case FilterPropertyValueType.AssigneeCvzId:
                                externalName = Strings.ColleagueCVZString;
                                break;
                            default:
                                externalName = externalThis.Name;
                                break;
                        }
                        var categoryTitle = externalName;
                        // The colleague item receives the filter's ValuesUri and the shared
                        // selection command; its chosen employee is read later through EmployeeId.
                        var colleagueItem = new ColleagueFilterItemViewModel(NavigationManager, _colleaguesManager, externalThis.ValuesUri, FilterItemSelectedCommand);

                        categories.Add(new ExpandableFilterItemViewModel(
                            new ColleagueFilterItemViewModel[] { colleagueItem },
                            categoryTitle, externalThis.Name, externalThis.PropertyValueType));
                        break;
                    case FilterValueType.Object:
                        // Only the Departments property is handled for Object filters; other
                        // Object filters produce no category.
                        if (filter.PropertyValueType == FilterPropertyValueType.Departments)
                        {
                            var listDepartmentFilterItemEntity = filter as ListFilterItemEntity<DepartmentEntity>;
                            // Department option text joins code and name with a dash, for example
                            // code 12 and name Sales give "12 - Sales".
                            var departmentItems = listDepartmentFilterItemEntity.Values
                                .Select(department => new FilterSelectableTypeItemViewModel(department.Id, $"{department.Value.Code} - {department.Value.Name}") { IsSelected = department.IsSelected })
                                .ToArray();

                            categories.Add(new ExpandableFilterItemViewModel(departmentItems, Strings.DepartamentString, listDepartmentFilterItemEntity.Name, listDepartmentFilterItemEntity.PropertyValueType));
                        }
                        break;
                }
            }

            FilteringCategories = categories;
        }

        /// <summary>
        /// Chips are appended with the running count as the key, so they take consecutive keys in
        /// the order added: the date chip first, then one chip per pinned value, then chips for
        /// category selections.
        /// </summary>
        protected override void ProduceSelectedFilters()
        {
            // Finds the first category that holds a date item and takes that item; without one, no
            // date chip is added.
            var dateCategory = FilteringCategories?.FirstOrDefault(x => x.OfType<NewDateFilterItemViewModel>().Any())?.OfType<NewDateFilterItemViewModel>().FirstOrDefault();
            if (dateCategory != null)
            {
                var dateFilterType = dateCategory.GetDateFilterType();
                // A custom range is shown as its two bounds in short date format joined by a dash;
                // any other range type is shown by its name from ToDateFilterName.
                if (dateFilterType == DateFilterType.Custom)
                {
                    var dateRange = dateCategory.GetDateTimeRange();
                    SelectedFilters.Add(SelectedFilters.Count, new FilterChipItemViewModel($"{dateRange.From.DateTime.ToShortDateString()} - {dateRange.To.DateTime.ToShortDateString()}"));
                }
                else
                {
                    SelectedFilters.Add(SelectedFilters.Count, new FilterChipItemViewModel(dateFilterType.ToDateFilterName()));
                }
            }

            // Pinned filters were kept out of the categories, so their chips are built here from
            // the filter entities, matched by Id against the pinned Key; a pinned key with no
            // matching entity is skipped.
            foreach (var categoryPinnedFilter in FilteringStateViewModel.PinnedFilters)
            {
                var filterCategory = FilteringStateViewModel.OnlineOrderFilters.Filters.FirstOrDefault(filter => filter.Id == categoryPinnedFilter.Key);
                if (filterCategory == null)
                {
                    continue;
                }

                switch (filterCategory.ValueType)
                {
                    case FilterValueType.Bool:
                        // One chip is added per pinned value, but its text depends only on the
                        // filter name, so two pinned values give two chips with the same text.
                        // Unknown names give a chip with empty text.
                        foreach (var value in categoryPinnedFilter.Values)
                        {
                            string filterChipStringTitle = string.Empty;
                            switch (filterCategory.Name)
                            {
                                case "IsAotOnly":
                                    filterChipStringTitle = Strings.OnlyAOTString;
                                    break;
                                case "HasRefusal":
                                    filterChipStringTitle = Strings.OnlyHasRefusalString;
                                    break;
                                case "Cancelled":
                                    filterChipStringTitle = Strings.OnlyCancelledString;
                                    break;
                                case "Outstanded":
                                    filterChipStringTitle = Strings.OnlyOutstandedString;
                                    break;
                                case "OutstandedCvz":
                                    filterChipStringTitle = Strings.OnlyOutstandedCvzString;
                                    break;
                                default:
                                    filterChipStringTitle = string.Empty;
                                    break;
                            }

                            string filterChipValueText = filterChipStringTitle;
                            SelectedFilters.Add(SelectedFilters.Count, new FilterChipItemViewModel(filterChipValueText));
                        }
                        break;
                    case FilterValueType.Enum:
                        switch (filterCategory.PropertyValueType)
                        {
                            case FilterPropertyValueType.Statuses:
                                // Each pinned value is looked up by Id among the entity's items,
                                // and the chip shows the enum member's description. Ids not found
                                // are skipped.
                                var enumDocumentCategory = filterCategory as ListFilterItemEntity<OnlineOrderDocumentStatus>;
                                foreach (var value in categoryPinnedFilter.Values)
                                {
                                    var filterValue = enumDocumentCategory.Values.FirstOrDefault(x => x.Id == value);
                                    if (filterValue != null)
                                    {
                                        SelectedFilters.Add(SelectedFilters.Count, new FilterChipItemViewModel(filterValue.Value.GetDescription()));
                                    }
                                }
                                break;
                            case FilterPropertyValueType.StatusesCvz:
                                var enumCvzDocumentCategory = filterCategory as ListFilterItemEntity<OnlineOrderCvzStatus>;
                                foreach (var value in categoryPinnedFilter.Values)
                                {
                                    var filterValue = enumCvzDocumentCategory.Values.FirstOrDefault(x => x.Id == value);
                                    if (filterValue != null)
                                    {
                                        SelectedFilters.Add(SelectedFilters.Count, new FilterChipItemViewModel(filterValue.Value.GetDescription()));
                                    }
                                }
                                break;
                            case FilterPropertyValueType.PaymentStatuses:
                                var enumPaymentDocumentCategory = filterCategory as ListFilterItemEntity<OnlineOrderPaymentStatus>;
                                foreach (var value in categoryPinnedFilter.Values)
                                {
                                    var filterValue = enumPaymentDocumentCategory.Values.FirstOrDefault(x => x.Id == value);
                                    if (filterValue != null)
                                    {
                                        SelectedFilters.Add(SelectedFilters.Count, new FilterChipItemViewModel(filterValue.Value.GetDescription()));
                                    }
                                }
                                break;
                        }
                        break;
                    default:
                        // For any other value type, only string-valued list filters produce chips;
                        // the chip text is the inner string of the matched value.
                        if (filterCategory is ListFilterItemEntity<FilterValueEntity<string>> listFilterItemEntity)
                        {
                            foreach (var value in categoryPinnedFilter.Values)
                            {
                                var filterValue = listFilterItemEntity.Values.FirstOrDefault(x => x.Id == value);
                                if (filterValue != null)
                                {
                                    SelectedFilters.Add(SelectedFilters.Count, new FilterChipItemViewModel(filterValue.Value.Value));
                                }
                            }
                        }
                        break;
                }
            }

            // Date categories are skipped here because the date chip was already added at the top.
            foreach (var category in FilteringCategories)
            {
                switch (category.PropertyValueType)
                {
                    case FilterPropertyValueType.Date:
                        break;
                    case FilterPropertyValueType.AuthorId:
                    case FilterPropertyValueType.AssigneeCvzId:
                        // A colleague chip is added only when an employee is chosen. It carries
                        // the clear command and the colleague item, so the chip can clear that
                        // selection.
                        var employeeCatregory = category.OfType<ColleagueFilterItemViewModel>().FirstOrDefault();
                        if (employeeCatregory != null)
                        {
                            if (employeeCatregory.EmployeeId.HasValue)
                            {
                                SelectedFilters.Add(SelectedFilters.Count, new FilterChipItemViewModel(employeeCatregory.Title, FilterChipItemClearCommand, new MvxItemViewModel[] { employeeCatregory }, true));
                            }
                        }
                        break;
                    default:
                        // All remaining categories, including Bool, enum and department ones, are
                        // turned into chips by the base method, using the category title.
                        AddSelectedFiltersByCategory(category.OfType<SelectableTypeItemViewModel>(),
                        category.Title);
                        break;
                }
            }
        }

        /// <summary>
        /// Handlers are detached while the saved values are written into the items and attached
        /// again at the end, so these writes are made with no handlers attached. When nothing is
        /// applied, the items keep whatever InitCategories gave them.
        /// </summary>
        protected override void InitFiltersFromState()
        {
            UnsubscribeFromPropertyChangedEvents();
            if (FilteringStateViewModel.AppliedFilters.Any())
            {
                var allAppliedFilters = FilteringStateViewModel.AppliedFilters;
                foreach (var expandableFilterItemViewModel in FilteringCategories)
                {
                    switch (expandableFilterItemViewModel.PropertyValueType)
                    {
                        case FilterPropertyValueType.Date:
                            var rangeViewModel = expandableFilterItemViewModel.OfType<NewDateFilterItemViewModel>().FirstOrDefault();

                            if (rangeViewModel == null)
                            {
                                continue;
                            }
                            // The bounds are looked up under the fixed keys DateFrom and DateTo,
                            // and the date type under OnlineOrdersSelectedDateTime.
                            var fromRange = allAppliedFilters.FirstOrDefault(filter => filter.Key == "DateFrom");
                            var toRange = allAppliedFilters.FirstOrDefault(filter => filter.Key == "DateTo");
                            var localDate = rangeViewModel.GetDateTimeRange();
                            // The stored date type is turned into text and parsed as an int, so a
                            // stored 3 becomes DateFilterType 3. A missing entry gives null, and
                            // text that is not an integer makes int.Parse throw.
                            var filterType = allAppliedFilters.FirstOrDefault(filter => filter.Key == "OnlineOrdersSelectedDateTime")?.Value != null
                                ? (DateFilterType?)int.Parse(allAppliedFilters.FirstOrDefault(filter => filter.Key == "OnlineOrdersSelectedDateTime")?.Value.ToString())
                                : null;
                            // When both bounds are saved, both are applied. When only one is
                            // saved, the other is kept from the item's current range. When neither
                            // is saved, the range is left untouched.
                            if (fromRange != null && toRange != null)
                            {
                                rangeViewModel.SetDateTimeRange(Convert.ToDateTime(fromRange.Value).Date, Convert.ToDateTime(toRange.Value).Date, filterType);
                            }
                            else if (fromRange != null)
                            {
                                rangeViewModel.SetDateTimeRange(Convert.ToDateTime(fromRange.Value).Date, localDate.To.Date, filterType);
                            }
                            else if (toRange != null)
                            {
                                rangeViewModel.SetDateTimeRange(localDate.From.Date, Convert.ToDateTime(toRange.Value).Date, filterType);
                            }

                            break;
                        case FilterPropertyValueType.Bool:
                            // A Bool category is switched on only when its property name appears
                            // among the applied filters. Otherwise it is left as built, and never
                            // switched off here.
                            if (allAppliedFilters.FirstOrDefault(filter => filter.Key == expandableFilterItemViewModel.PropertyName) == null)
                            {
                                continue;
                            }

                            foreach (var filterItemViewModel in expandableFilterItemViewModel.Select(viewModel => viewModel as SelectableTypeItemViewModel).OfType<SelectableTypeItemViewModel>())
                            {
                                filterItemViewModel.IsSelected = true;
                            }
                            break;
                        case FilterPropertyValueType.AuthorId:
                        case FilterPropertyValueType.AssigneeCvzId:
                            var appliedValue = allAppliedFilters.FirstOrDefault(filter => filter.Key == expandableFilterItemViewModel.PropertyName);
                            var colleagueViewModel = expandableFilterItemViewModel.OfType<ColleagueFilterItemViewModel>().FirstOrDefault();
                            if (colleagueViewModel == null)
                            {
                                continue;
                            }

                            // The saved value goes through double and is then cast to long, so a
                            // stored 42 becomes 42 and a fraction is truncated. A missing entry
                            // sets EmployeeId to null and clears the choice.
                            var employeeId = appliedValue != null ? (long?)Convert.ToDouble(appliedValue.Value) : null;
                            colleagueViewModel.EmployeeId = employeeId;
                            break;
                        default:
                            // OfType<long> keeps only values boxed as long, so ints or strings
                            // stored under the same key are ignored when matching option Ids.
                            var selectedFilters = allAppliedFilters?.Where(filter => filter.Key == expandableFilterItemViewModel.PropertyName).Select(filter => filter.Value).OfType<long>().ToArray();

                            // When at least one long value was found, every option is set to
                            // exactly whether its Id is among them, which also clears options not
                            // listed.
                            if (!selectedFilters.IsEmpty())
                            {
                                foreach (var filterViewModel in expandableFilterItemViewModel)
                                {
                                    if (filterViewModel is FilterSelectableTypeItemViewModel typeItemViewModel)
                                    {
                                        typeItemViewModel.IsSelected = selectedFilters.Contains(typeItemViewModel.Id);
                                    }
                                }
                            }
                            break;
                    }
                }
            }

            SubscribeToPropertyChangedEvents();
        }

        /// <summary>
        /// Saving is always allowed.
        /// </summary>
        protected override bool CanSaveFilters()
        {
            return true;
        }

        /// <summary>
        /// Reset is offered only when the state built from the current item selections reports that
        /// a filter is applied.
        /// </summary>
        protected override bool CanResetFilters()
        {
            return GetCurrentFilteringStateViewModel().IsFilterApplied;
        }

        protected override void ResetFilters()
        {
            // The order matters: the state is reset first, so the categories rebuilt next read the
            // reset entities. Selections are then restored from what remains applied, and the
            // chips are reloaded last.
            FilteringStateViewModel.Reset();
            InitCategories();
            InitFiltersFromState();
            ReloadSelectedFilters();
        }

        /// <summary>
        /// Builds a fresh list of applied filter properties from the item view models. The filter
        /// definitions and pinned filters are passed into the new state object, so only the applied
        /// filters differ from the current state.
        /// </summary>
        protected override OnlineOrderFilteringStateViewModel GetCurrentFilteringStateViewModel()
        {
            var newAppliedFilters = new List<FilterPropertyEntity>();

            foreach (var expandableFilterItemViewModel in FilteringCategories)
            {
                switch (expandableFilterItemViewModel.PropertyValueType)
                {
                    case FilterPropertyValueType.Bool:
                        // Each selected Bool option adds one property, named after the category,
                        // with the value true. Unselected options add nothing, so an off switch is
                        // simply absent.
                        newAppliedFilters.AddRange(
                            expandableFilterItemViewModel
                            .OfType<SelectableTypeItemViewModel>()
                            .Where(item => item.IsSelected)
                            .Select(boolViewModel => new FilterPropertyEntity(expandableFilterItemViewModel.PropertyName, boolViewModel.IsSelected)));
                        break;
                    case FilterPropertyValueType.Date:
                        // The range entity is found by matching its Name to the category's
                        // property name; if either it or the date item is missing, the category
                        // adds nothing.
                        var filterItemEntity = FilteringStateViewModel.OnlineOrderFilters.Filters.FirstOrDefault(x => x.Name
                                == expandableFilterItemViewModel.PropertyName) as RangeFilterItemEntity<DateTime, TimeSpan>;
                        var rangeViewModel = expandableFilterItemViewModel.OfType<NewDateFilterItemViewModel>().FirstOrDefault();

                        if (rangeViewModel == null || filterItemEntity == null)
                        {
                            continue;
                        }

                        var rangeDate = rangeViewModel.GetDateTimeRange();

                        // Bound keys join the filter name with the bound's name, for example
                        // filter name A and bound name B give key AB. Values are written as
                        // year-month-day text.
                        newAppliedFilters.Add(new FilterPropertyEntity($"{filterItemEntity.Name}{filterItemEntity.Settings.Range.From.Name}", rangeDate.From.ToString("yyyy-MM-dd")));
                        newAppliedFilters.Add(new FilterPropertyEntity($"{filterItemEntity.Name}{filterItemEntity.Settings.Range.To.Name}", rangeDate.To.ToString("yyyy-MM-dd")));
                        // The date type is stored as its int value, which InitFiltersFromState
                        // parses back under the same key.
                        newAppliedFilters.Add(new FilterPropertyEntity("OnlineOrdersSelectedDateTime", (int)rangeViewModel.GetDateFilterType()));
                        break;
                    case FilterPropertyValueType.AuthorId:
                    case FilterPropertyValueType.AssigneeCvzId:
                        var employeeItemViewModel = expandableFilterItemViewModel.OfType<ColleagueFilterItemViewModel>().FirstOrDefault();

                        if (employeeItemViewModel == null)
                        {
                            continue;
                        }

                        // With no employee chosen, nothing is written, and restoring later then
                        // sets EmployeeId to null.
                        if (!employeeItemViewModel.EmployeeId.HasValue)
                        {
                            continue;
                        }

                        newAppliedFilters.Add(new FilterPropertyEntity(expandableFilterItemViewModel.PropertyName, employeeItemViewModel.EmployeeId));
                        break;
                    default:
                        // Enum and department categories, and any other kind, add one property per
                        // selected option, carrying the option's Id under the category's property
                        // name.
                        newAppliedFilters.AddRange(
                            expandableFilterItemViewModel
                            .OfType<FilterSelectableTypeItemViewModel>()
                            .Where(viewModel => viewModel.IsSelected)
                            .Select(viewModel => new FilterPropertyEntity(expandableFilterItemViewModel.PropertyName, viewModel.Id)));
                        break;
                }
            }

            // The new state object is handed the current filter definitions and pinned filters
            // along with the new applied list.
            return new OnlineOrderFilteringStateViewModel(FilteringStateViewModel.OnlineOrderFilters, newAppliedFilters, FilteringStateViewModel.PinnedFilters);
        }
    }
}
