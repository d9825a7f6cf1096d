/*
 * Snapshot of trade document filter settings that adds an optional amount range to the base
 * filtering state. The parameterless constructor builds the default: three document types, eight
 * states and no amount bounds. The other constructor passes types, states, author and dates to the
 * base and keeps the given amounts. IsEquals compares the type and state lists without regard to
 * order, then author, both dates and both amounts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assistant.Data.Enums.Catalog;
using Assistant.ViewModel.Abstract.Documents.Filtering;

namespace Assistant.ViewModel.Documents.Filtering
{
	public class TradeDocumentsFilteringStateViewModel : FilteringStateBaseViewModel
	{
		public TradeDocumentsFilteringStateViewModel()
		{
			AmountFrom = null;
			AmountTo = null;
			States = new List<DocumentCompositeState>
			{
				DocumentCompositeState.Created,
				DocumentCompositeState.Rolled,
				DocumentCompositeState.RolledWithShippedFull,
				DocumentCompositeState.PaidWithShippedNone,
				DocumentCompositeState.PaidWithShippedPart,
				DocumentCompositeState.PaidWithShippedFull,
				DocumentCompositeState.Deleted,
				DocumentCompositeState.NotPaidWithShippedPart
			};
			Types = new List<DocumentType>
			{
				DocumentType.Sale,
				DocumentType.Invoice,
				DocumentType.Order
			};
		}

		public TradeDocumentsFilteringStateViewModel(
			IList<DocumentType> types,
			IList<DocumentCompositeState> states,
			Author authorType,
			DateTime dateFrom,
			DateTime dateTo,
			decimal? amountFrom,
			decimal? amountTo)
			: base(
				 types,
				 states,
				 authorType,
				 dateFrom,
				 dateTo)
		{
			AmountFrom = amountFrom;
			AmountTo = amountTo;
		}

		public decimal? AmountFrom { get; }

		public decimal? AmountTo { get; }

		protected override bool IsEquals(FilteringStateBaseViewModel other)
		{
			// Subtracts the shorter list from the longer one, so {Sale, Invoice} and {Invoice,
			// Sale} give an empty difference and count as equal.
			var typesDifference = Types.Count > other.Types.Count
				? Types.Except(other.Types).ToList()
				: other.Types.Except(Types).ToList();

			var statesDifference = States.Count > other.States.Count
				? States.Except(other.States).ToList()
				: other.States.Except(States).ToList();

			if (other is TradeDocumentsFilteringStateViewModel filteringState)
			{
				var isStateAndType = typesDifference.Count == 0
					&& statesDifference.Count == 0
					&& AuthorType == other.AuthorType
					&& Equals(DateFrom, other.DateFrom)
					&& Equals(DateTo, other.DateTo);

				// Amounts compare as nullable decimals, where null equals only null, so a filter
				// with no bounds differs from one whose bounds are zero.
				return isStateAndType && AmountFrom == filteringState.AmountFrom
					&& AmountTo == filteringState.AmountTo;
			}

			return false;
		}
	}
}
