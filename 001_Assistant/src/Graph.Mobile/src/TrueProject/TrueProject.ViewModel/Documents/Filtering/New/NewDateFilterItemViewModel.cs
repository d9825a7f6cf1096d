/*
 * Presents the date filter as four options (today, three days, a week and a custom range) and
 * reports the selected option's range and type to callers. Selection goes through SelectItem,
 * which clears the other options and then runs the owner's change command with this view model.
 * The custom option receives SelectItemCommand as its own change command, so editing its dates
 * selects it. SetDateTimeRange maps an incoming range back onto an option, either by the given
 * type or by its length in days.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Assistant.Collections;
using Assistant.Extensions;
using Assistant.Data;
using Assistant.Data.Entities.Documents.Online.Filtering;
using Assistant.Extensions.Filters;
using RENRILIO.Commands;
using RENRILIO.Dialog;
using RENRILIO.ViewModel;
using RENRILIO.Extensions;
using RENRILIO.Localization.Facades;
using RENRILIO.Localization.ViewModels;
using Assistant.Data.Enums.Filters;

namespace Assistant.ViewModel.Documents.Filtering.New
{
    public class NewDateFilterItemViewModel : MvxLocalizableItemViewModel
    {
        private const int OneDayIntervalValue = 1;
        private const int ThreeDaysIntervalValue = 3;
        private const int WeekIntervalValue = 7;

        private readonly IDialog _dialog;
        private readonly ISafeCommand<MvxItemViewModel> _onDateChangedCommand;
        private readonly RangeFilterItemEntity<DateTime, TimeSpan> _dateFilter;

        public NewDateFilterItemViewModel(
            RangeFilterItemEntity<DateTime, TimeSpan> dateFilter,
            ILocalizationFacade localizationFacade,
            IDialog dialog,
            ISafeCommand<MvxItemViewModel> onDateChangedCommand) : base(localizationFacade)
        {
            _dateFilter = dateFilter;
            _dialog = dialog;
            _onDateChangedCommand = onDateChangedCommand;
            // The command must exist before the items are produced, because the custom item
            // captures it.
            SelectItemCommand = new SafeCommand<NewDateFilterTypeItemViewModel>(SelectItem);
            ItemViewModels = new SafeObservableCollection<NewDateFilterTypeItemViewModel>(ProduceDateItems());
        }

        #region [ Observables ]

        public SafeObservableCollection<NewDateFilterTypeItemViewModel> ItemViewModels { get; }

        #endregion

        #region [ Commands ]

        public ISafeCommand<NewDateFilterTypeItemViewModel> SelectItemCommand { get; }

        #endregion

        public DateTimeOffsetRange GetDateTimeRange()
        {
            var item = ItemViewModels.FirstOrDefault(item => item.IsSelected);
            // With nothing selected, the range falls back to the start of today through now.
            return item?.Range ?? new DateTimeOffsetRange(DateTimeOffset.Now.StartOfDay(), DateTimeOffset.Now);
        }

        public DateFilterType GetDateFilterType()
        {
            var item = ItemViewModels.FirstOrDefault(item => item.IsSelected);
            // As above, no selection counts as Today.
            return item?.FilterType ?? DateFilterType.Today;
        }

        public void SetDateTimeRange(DateTimeOffset from, DateTimeOffset to, DateFilterType? dateFilterType = null)
        {
            NewDateFilterTypeItemViewModel itemViewModel = null;
            if (dateFilterType == null)
            {
                // Span in whole days, since both ends are cut to their dates first.
                var interval = to.Date - from.Date;

                // The preset options match only ranges ending today. For example, three days ago
                // to today gives 3 and picks ThreeDays. Two days ago gives 2 and falls to Custom,
                // as does any range that ends on another day.
                switch (interval.TotalDays)
                {
                    case < OneDayIntervalValue when to.Date == DateTime.Today.Date:
                        itemViewModel = ItemViewModels.FirstOrDefault(dateItem => dateItem.FilterType == DateFilterType.Today);
                        break;
                    case ThreeDaysIntervalValue when to.Date == DateTime.Today.Date:
                        itemViewModel = ItemViewModels.FirstOrDefault(dateItem => dateItem.FilterType == DateFilterType.ThreeDays);
                        break;
                    case WeekIntervalValue when to.Date == DateTime.Today.Date:
                        itemViewModel = ItemViewModels.FirstOrDefault(dateItem => dateItem.FilterType == DateFilterType.Week);
                        break;
                    default:
                        itemViewModel = ItemViewModels.FirstOrDefault(dateItem => dateItem.FilterType == DateFilterType.Custom);
                        break;
                }
            }
            else
            {
                itemViewModel = ItemViewModels.FirstOrDefault(dateItem => dateItem.FilterType == dateFilterType);
            }

            if (itemViewModel != null)
            {
                SelectItem(itemViewModel);
            }

            // Only the custom option carries its own dates. Its setters call SelectItemCommand,
            // which returns at once because the item was just selected.
            if (itemViewModel is CustomDateFilterTypeItemViewModel customDateFilter)
            {
                customDateFilter.DateFrom = from.DateTime.Date;
                customDateFilter.DateTo = to.DateTime.Date;
            }
        }

        private IEnumerable<NewDateFilterTypeItemViewModel> ProduceDateItems()
        {
            // Today starts selected, so a new instance reports today's range and type.
            yield return new NewDateFilterTypeItemViewModel(DateFilterType.Today) { IsSelected = true };
            yield return new NewDateFilterTypeItemViewModel(DateFilterType.ThreeDays);
            yield return new NewDateFilterTypeItemViewModel(DateFilterType.Week);
            // The stored range's From and To must have values, or reading Value throws
            // InvalidOperationException.
            yield return new CustomDateFilterTypeItemViewModel(
                dateFrom: _dateFilter.Settings.Range.From!.Value.Date,
                dateTo: _dateFilter.Settings.Range.To!.Value.Date,
                minDate: _dateFilter.Settings.Min.Date,
                maxDate: _dateFilter.Settings.Max.Date,
                interval: _dateFilter.Settings.Interval,
                dialog: _dialog,
                onDateChangedCommand: SelectItemCommand);
        }

        private void SelectItem(NewDateFilterTypeItemViewModel viewModel)
        {
            // Reselecting the current option does nothing and does not notify the owner.
            if (viewModel.IsSelected)
            {
                return;
            }

            ItemViewModels.ForEach(item => item.IsSelected = false);

            viewModel.IsSelected = true;
            // The owner is notified only after the new selection is in place.
            _onDateChangedCommand.Execute(this);
        }
    }
}
