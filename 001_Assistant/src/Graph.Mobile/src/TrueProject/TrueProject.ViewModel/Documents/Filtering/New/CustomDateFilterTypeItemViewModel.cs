/*
 * Holds the start and end dates of the custom date filter option. Each end is picked in a date
 * picker, and the pair is then clamped against the maximum date, against each other and against an
 * allowed span. Every assignment to DateFrom or DateTo runs the change command supplied by the
 * owner with this item, which is how the parent learns of edits. The range it exposes to the base
 * class is simply the two dates.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Assistant.Extensions;
using Assistant.Data;
using Assistant.Resources;
using RENRILIO.Commands;
using RENRILIO.Dialog;
using RENRILIO.ViewModel;
using Assistant.Data.Enums.Filters;

namespace Assistant.ViewModel.Documents.Filtering.New
{
    public class CustomDateFilterTypeItemViewModel : NewDateFilterTypeItemViewModel
    {
        private readonly IDialog _dialog;
        private readonly ISafeCommand<NewDateFilterTypeItemViewModel> _onDateChangedCommand;
        private readonly DateTime _maximumDate;
        private readonly DateTime _minDate;
        private readonly TimeSpan _interval;
        /// <summary>
        /// Seven days, used when no interval or a zero-length interval is given.
        /// </summary>
        private static TimeSpan _defaultInterval = new(7, 0, 0, 0);

        public CustomDateFilterTypeItemViewModel(
            DateTime? dateFrom,
            DateTime? dateTo,
            DateTime? minDate,
            DateTime? maxDate,
            TimeSpan? interval,
            IDialog dialog,
            ISafeCommand<NewDateFilterTypeItemViewModel> onDateChangedCommand) : base(DateFilterType.Custom)
        {
            // Missing dates fall back to today in local time. The picker limits instead default to
            // UTC dates, running from seven days back up to today.
            _dateFrom = dateFrom ?? DateTime.Now.StartOfDay();
            _dateTo = dateTo ?? DateTime.Now.EndOfDay();
            _minDate = minDate ?? DateTime.UtcNow.Date.AddDays(-7);
            _maximumDate = maxDate ?? DateTime.UtcNow.Date;
            // Both null and TimeSpan.Zero become the default. With a zero span, the checks below
            // would shrink every range to a single instant.
            _interval = interval is null or { Ticks: 0 } ? _defaultInterval : interval.Value;
            _dialog = dialog;
            _onDateChangedCommand = onDateChangedCommand;

            SelectDateFromCommand = new SafeAsyncCommand(SelectDateFromAsync);
            SelectDateToCommand = new SafeAsyncCommand(SelectDateToAsync);
        }

        #region [ Observables ]

        private DateTime _dateFrom;
        public DateTime DateFrom
        {
            get => _dateFrom;
            // Each set runs the owner's change command with this item. In
            // NewDateFilterItemViewModel that command is SelectItemCommand, so editing a date
            // selects the custom option.
            set => SetProperty(ref _dateFrom,
                value,
                () => _onDateChangedCommand.Execute(this),
                nameof(DateFrom));
        }

        private DateTime _dateTo;
        public DateTime DateTo
        {
            get => _dateTo;
            set => SetProperty(ref _dateTo,
                value,
                () => _onDateChangedCommand.Execute(this),
                nameof(DateTo));
        }

        #endregion

        #region [ Commands ]

        public ISafeAsyncCommand SelectDateFromCommand { get; }

        public ISafeAsyncCommand SelectDateToCommand { get; }

        #endregion

        protected override DateTimeOffsetRange GetDateTimeOffsetRange()
        {
            return new DateTimeOffsetRange(DateFrom, DateTo);
        }

        private async Task SelectDateFromAsync()
        {
            // The assignment happens even when the picker is cancelled, because the picker then
            // returns the current date with its time removed. Each correction below assigns again
            // and so runs the change command again.
            DateFrom = await OpenDatePickerAsync(DateFrom);
            if (DateFrom.Date > _maximumDate)
            {
                DateFrom = _maximumDate;
            }

            if (DateFrom > DateTo)
            {
                DateTo = DateFrom;
            }

            // Keeps the span within the interval by moving the end. For example, with seven days,
            // From 1 March and To 20 March gives To 8 March.
            if (DateTo - DateFrom > _interval)
            {
                DateTo = DateFrom.Add(_interval);
            }
        }

        private async Task SelectDateToAsync()
        {
            DateTo = await OpenDatePickerAsync(DateTo);
            if (DateTo.Date > _maximumDate)
            {
                DateTo = _maximumDate;
            }

            // Compared by date only, so a same-day pair whose To is earlier in the day is left
            // unchanged.
            if (DateFrom.Date > DateTo.Date)
            {
                DateFrom = DateTo;
            }

            if (DateTo - DateFrom > _interval)
            {
                // Here the start moves instead. For example, To 20 March and From 1 March with
                // seven days gives From 13 March.
                DateFrom = DateTo.Add(-_interval);
            }
        }

        private async Task<DateTime> OpenDatePickerAsync(DateTime initDateTime)
        {
            var config = new DatePromptConfig
            {
                iOSPickerStyle = iOSPickerStyle.Wheels,
                SelectedDate = initDateTime,
                MaximumDate = _maximumDate,
                MinimumDate = _minDate,
                OkText = Strings.OkTitle,
                CancelText = Strings.CancelText
            };
            var result = await _dialog.DatePromptAsync(config);
            // OK yields the chosen day as a local midnight. Cancel returns the starting value with
            // its time cut off.
            return result.Ok ? DateTime.SpecifyKind(result.SelectedDate.Date, DateTimeKind.Local) : initDateTime.Date;
        }
    }
}
