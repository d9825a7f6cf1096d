/*
 * Holds the online-order filter state: the filter definitions, the pinned filters and the applied
 * key/value entries. Whether any filter counts as applied is worked out on each read. Any non-date
 * entry counts, while the dates count only when the chosen days differ from the definition's
 * range. DeepCopy gives an independent applied list, and Reset empties the list in place and
 * notifies listeners.
 */
using Assistant.Data;
using Assistant.Data.Entities.Documents.Online.Filtering;
using Assistant.Data.Entities.Documents.Services.QuickAction;
using Assistant.Data.Enums.Catalog;
using Assistant.Data.Enums.OnlineOrders;
using Assistant.ViewModel.Abstract.Documents.Filtering;

namespace Assistant.ViewModel.OnlineOrders.Filtering;

public class OnlineOrderFilteringStateViewModel : FilteringStateBaseViewModel
{
    public OnlineOrderFilteringStateViewModel()
    {
        PinnedFilters = Array.Empty<PinnedFilterEntity>();
        AppliedFilters = new List<FilterPropertyEntity>();
        States = Enumerable.Empty<DocumentCompositeState>().ToList();
        Types = Enumerable.Empty<DocumentType>().ToList();
    }

    public OnlineOrderFilteringStateViewModel(OnlineOrderFiltersEntity onlineOrderFiltersEntity,
        IList<FilterPropertyEntity> appliedFilters, PinnedFilterEntity[] pinnedFilters)
    {
        OnlineOrderFilters = onlineOrderFiltersEntity;
        PinnedFilters = pinnedFilters;
        // The caller's list is kept, not copied, so Reset and later edits change that same list;
        // null becomes a new empty list.
        AppliedFilters = appliedFilters ?? new List<FilterPropertyEntity>();
        States = Enumerable.Empty<DocumentCompositeState>().ToList();
        Types = Enumerable.Empty<DocumentType>().ToList();
    }

    public IList<FilterPropertyEntity> AppliedFilters { get; private set; }

    public OnlineOrderFiltersEntity OnlineOrderFilters { get; }

    public PinnedFilterEntity[] PinnedFilters { get; }

    public bool IsFilterApplied => CheckIsFilterApplied();

    public void Reset()
    {
        AppliedFilters.Clear();
        RaisePropertyChanged(() => IsFilterApplied);
    }

    public OnlineOrderFilteringStateViewModel DeepCopy()
    {
        // MemberwiseClone shares OnlineOrderFilters and PinnedFilters with the original; only the
        // applied list is replaced by a new one holding the same entries.
        var copy = (OnlineOrderFilteringStateViewModel)MemberwiseClone();
        copy.AppliedFilters = new List<FilterPropertyEntity>(AppliedFilters);
        return copy;
    }

    protected override bool IsEquals(FilteringStateBaseViewModel other)
    {
        return !AppliedFilters.Any();
    }

    private bool CheckIsFilterApplied()
    {
        // When the dates match the default, the three date keys are skipped and any other entry
        // makes the result true; e.g. only DateFrom and DateTo applied gives false.
        if (!IsDateApplied())
            return AppliedFilters.Where(filter => filter.Key != "OnlineOrdersSelectedDateTime")
                .Where(filter => filter.Key != "DateFrom")
                .Where(filter => filter.Key != "DateTo").Any();
        return true;
    }

    private bool IsDateApplied()
    {
        // Uses the first Date-typed definition; if there is none, or it isn't a DateTime/TimeSpan
        // range, dates never count as applied.
        if (OnlineOrderFilters?.Filters?.FirstOrDefault(v => v.ValueType == FilterValueType.Date) is not RangeFilterItemEntity<
                DateTime, TimeSpan> onlineOrderDateRange)
            return false;

        var dateFromFilter = AppliedFilters.FirstOrDefault(filter => filter.Key == "DateFrom");
        var dateToFilter = AppliedFilters.FirstOrDefault(filter => filter.Key == "DateTo");

        // Both bounds must be applied; a single bound is treated as unchanged.
        if (dateFromFilter is null || dateToFilter is null)
            return false;

        // Only calendar days are compared, so a different time on the default day is not a change.
        var filterDateRange = new DateTimeOffsetRange(Convert.ToDateTime(dateFromFilter.Value).Date,
            Convert.ToDateTime(dateToFilter.Value).Date);

        return filterDateRange.From.DateTime.Date != onlineOrderDateRange.Settings.Range.From.Value.Date ||
               filterDateRange.To.DateTime.Date != onlineOrderDateRange.Settings.Range.To.Value.Date;
    }
}
