/*
 * Filter state for the price-tag document list: a new instance without arguments starts with
 * price-label documents in the Created state, and two states count as equal when their type sets
 * match, their first states match, and the author and both dates are equal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assistant.Data.Enums.Catalog;
using Assistant.ViewModel.Abstract.Documents.Filtering;

namespace Assistant.ViewModel.PriceTags.Filtering
{
    public class PriceTagsFilteringStateViewModel : FilteringStateBaseViewModel
    {
        public PriceTagsFilteringStateViewModel()
        {
            States = new List<DocumentCompositeState> { DocumentCompositeState.Created };
            Types = new List<DocumentType> { DocumentType.PriceLabel };
        }

        public PriceTagsFilteringStateViewModel(IList<DocumentType> types, IList<DocumentCompositeState> states, Author authorType, DateTime dateFrom, DateTime dateTo)
            : base(types, states, authorType, dateFrom, dateTo)
        {
        }

        protected override bool IsEquals(FilteringStateBaseViewModel other)
        {
            // The larger list is reduced by the smaller one, so any type present on only one side
            // is left over; e.g. {PriceLabel, X} against {PriceLabel} leaves {X}, and the states
            // differ.
            var exceptionTypes = Types.Count > other.Types.Count
                ? Types.Except(other.Types).ToList()
                : other.Types.Except(Types).ToList();

            // Only the first state of each side is compared; States on this side may be null and
            // then counts as a null first state, while other.States is read directly.
            var currentState = States?.FirstOrDefault();
            var otherState = other.States.FirstOrDefault();

            var isStatesEqual = currentState == otherState;
            return exceptionTypes.Count == 0 &&
                   isStatesEqual &&
                   AuthorType == other.AuthorType &&
                   Equals(DateFrom, other.DateFrom) &&
                   Equals(DateTo, other.DateTo);
        }
    }
}
