/*
 * Edits an optional amount range for filtering through two text fields and keeps each in step with
 * a nullable decimal. Each text setter keeps only input that matches the regex and converts it
 * with the culture-aware quantity extension. It stores null when the converted text is exactly
 * "0". Rejected text still raises a change notification, so the field can fall back to the last
 * accepted string. When editing ends, the text is parsed again, and a lower bound above the upper
 * bound is copied into the upper field.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using Assistant.Extensions;
using RENRILIO.Localization.Facades;
using RENRILIO.Localization.ViewModels;
using RENRILIO.Commands;
using RENRILIO.Extensions;

namespace Assistant.ViewModel.Documents.Filtering
{
	public class FilteringAmountItemViewModel : MvxLocalizableItemViewModel
	{
		private const string ZeroQuantity = "0";

		private readonly Regex _amountRegex;

		private decimal? _amountFrom;
		private decimal? _amountTo;

		private string _amountFromString;
		private string _amountToString;

		public FilteringAmountItemViewModel(
			decimal amountFrom,
			decimal amountTo,
			ILocalizationFacade localizationFacade)
			: base(localizationFacade)
		{
			// Both bounds at zero mean no amount filter, so both start as null and both fields
			// start empty.
			var isQuantitiesZero = amountFrom == 0 && amountTo == 0;

			_amountFrom = isQuantitiesZero ? null : amountFrom;
			_amountTo = isQuantitiesZero ? null : amountTo;

			// Allows up to ten integer digits, then optionally a dot or comma with up to two
			// decimals; "12,5" passes, "12.345" fails and an empty string passes.
			_amountRegex = new Regex(@"^\d{0,10}([\.,\,]\d{0,2})?$");

			AmountFromString = _amountFrom.ToString();
			AmountToString = _amountTo.ToString();

			AmountFromEditingEndedCommand = new SafeCommand(OnAmountFromEditingEnded);
			AmountToEditingEndedCommand = new SafeCommand(OnAmountToEditingEnded);
		}

		public ISafeCommand AmountFromEditingEndedCommand { get; }

		public ISafeCommand AmountToEditingEndedCommand { get; }

		public decimal? AmountFrom
		{
			get => _amountFrom;
			set => SetProperty(ref _amountFrom, value);
		}

		public decimal? AmountTo
		{
			get => _amountTo;
			set => SetProperty(ref _amountTo, value);
		}

		public string AmountFromString
		{
			get => _amountFromString;
			set
			{
				if (_amountRegex.IsMatch(value))
				{
					_amountFromString = value;

					var quantityString = _amountFromString.ToQuantityStringPresentationAccordingToCurrentUiCulture();

					AmountFrom = quantityString != ZeroQuantity
						? decimal.Parse(quantityString)
						: null;
				}

				RaisePropertyChanged(nameof(AmountFromString));
			}
		}

		public string AmountToString
		{
			get => _amountToString;
			set
			{
				if (_amountRegex.IsMatch(value))
				{
					_amountToString = value;

					var quantityString = _amountToString.ToQuantityStringPresentationAccordingToCurrentUiCulture();

					AmountTo = quantityString != ZeroQuantity
						? decimal.Parse(quantityString)
						: null;
				}

				RaisePropertyChanged(nameof(AmountToString));
			}
		}

		private void OnAmountFromEditingEnded()
		{
			if (TryParseAmount(_amountFromString, out var amountFrom))
			{
				AmountFrom = amountFrom;

				// Example: with the upper bound at 20, entering 50 as the lower bound sets the
				// upper bound to 50 and copies the lower field's text.
				if (AmountTo != null && AmountFrom > AmountTo)
				{
					AmountTo = AmountFrom;
					AmountToString = AmountFromString;
				}
			}
		}

		private void OnAmountToEditingEnded()
		{
			if (TryParseAmount(_amountToString, out var amountTo))
			{
				AmountTo = amountTo;

				if (AmountFrom != null
					&& AmountFrom > AmountTo
					&& _amountToString.IsNotEmpty())
				{
					AmountTo = AmountFrom;
					AmountToString = AmountFromString;
				}
			}
		}

		/// <summary>
		/// Empty or unparsable text returns false with null, so the editing-ended handlers leave
		/// the current values as they are.
		/// </summary>
		private bool TryParseAmount(string amountStringPresentation, out decimal? amount)
		{
			if (amountStringPresentation.IsEmpty())
			{
				amount = null;
				return false;
			}

			if (decimal.TryParse(
				amountStringPresentation.ToQuantityStringPresentationAccordingToCurrentUiCulture(),
				NumberStyles.Any,
				CultureInfo.CurrentUICulture,
				out var amountDecimal))
			{
				amount = amountDecimal;
				return true;
			}

			amount = null;
			return false;
		}
	}
}
