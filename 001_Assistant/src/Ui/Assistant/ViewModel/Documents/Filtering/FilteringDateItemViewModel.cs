/*
 * Holds a date range filter and lets the user pick each end through a date prompt that cannot go
 * past today's UTC date. After each pick the chosen date is clamped to that maximum. The other end
 * then moves so the range cannot invert: a later start pushes the end forward, and an earlier end
 * pulls the start back.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Assistant.Resources;
using RENRILIO.Commands;
using RENRILIO.Dialog;
using RENRILIO.Extensions;
using RENRILIO.Localization.Facades;
using RENRILIO.Localization.ViewModels;

namespace Assistant.ViewModel.Documents.Filtering
{
	public class FilteringDateItemViewModel : MvxLocalizableItemViewModel
	{
		/// <summary>
		/// Set once per instance, so an instance that lives past midnight UTC keeps the earlier
		/// limit.
		/// </summary>
		private readonly DateTime _maximumDate = DateTime.UtcNow.Date;

		private readonly IDialog _dialog;

		private DateTime _dateFrom;
		private DateTime _dateTo;

		public FilteringDateItemViewModel(
			DateTime dateFrom,
			DateTime dateTo,
			ILocalizationFacade localizationFacade,
			IDialog dialog)
			: base(localizationFacade)
		{
			_dateFrom = dateFrom;
			_dateTo = dateTo;

			_dialog = dialog;

			SelectDateFromCommand = new SafeAsyncCommand(SelectDateFromAsync);
			SelectDateToCommand = new SafeAsyncCommand(SelectDateToAsync);
		}

		public DateTime DateFrom
		{
			get => _dateFrom;
			set => SetProperty(ref _dateFrom, value);
		}

		public DateTime DateTo
		{
			get => _dateTo;
			set => SetProperty(ref _dateTo, value);
		}

		public ISafeAsyncCommand SelectDateFromCommand { get; }

		public ISafeAsyncCommand SelectDateToCommand { get; }

		private async Task SelectDateFromAsync()
		{
			DateFrom = await OpenDatePickerAsync(DateFrom);
			if (DateFrom.Date > _maximumDate)
			{
				DateFrom = _maximumDate;
			}

			// Example: with DateTo at the 5th, picking the 9th as DateFrom also sets DateTo to the
			// 9th.
			if (DateFrom > DateTo)
			{
				DateTo = DateFrom;
			}
		}

		private async Task SelectDateToAsync()
		{
			DateTo = await OpenDatePickerAsync(DateTo);
			if (DateTo.Date > _maximumDate)
			{
				DateTo = _maximumDate;
			}

			if (DateFrom.Date > DateTo.Date)
			{
				DateFrom = DateTo;
			}
		}

		private async Task<DateTime> OpenDatePickerAsync(DateTime initDateTime)
		{
			var datePickerConfig = new DatePromptConfig
			{
				iOSPickerStyle = iOSPickerStyle.Inline,
				SelectedDate = initDateTime,
				MaximumDate = _maximumDate,
				OkText = Strings.OkTitle,
				CancelText = Strings.CancelText,
			};

			var result = await _dialog.DatePromptAsync(datePickerConfig);
			// Cancel returns the starting date without its time part; a confirmed date keeps its
			// calendar value and is only marked as UTC, not converted.
			return result.Ok
				? DateTime.SpecifyKind(result.SelectedDate.Date, DateTimeKind.Utc)
				: initDateTime.Date;
		}
	}
}
