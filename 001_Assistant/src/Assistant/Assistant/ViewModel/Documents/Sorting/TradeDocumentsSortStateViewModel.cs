/*
 * Holds the sort field and direction for the trade documents list, with Created and descending as
 * the defaults. Its Title joins the base title to the lower-cased name of the selected field.
 */
using System;
using Assistant.Data.Enums.Catalog;
using Assistant.ViewModel.Abstract.Documents.Sorting;

namespace Assistant.ViewModel.Documents.Sorting
{
    public class TradeDocumentsSortStateViewModel : GenericSortStateViewModel<SortBy>
    {
        public TradeDocumentsSortStateViewModel() : this(SortBy.Created, SortOrder.Desc)
        {
        }

        public TradeDocumentsSortStateViewModel(SortBy sortBy, SortOrder sortOrder) : base(sortBy, sortOrder)
        {
        }

        public override string Title
        {
            get
            {
                // Only Created and Amount have strings, so any other SortBy value makes this
                // getter throw ArgumentOutOfRangeException. For example, Amount gives the base
                // title, a space, then the amount string in lower case.
                var sortingName = SortBy switch
                {
                    SortBy.Created => Resources.Strings.SortByCreatedString,
                    SortBy.Amount => Resources.Strings.SortByAmountString,
                    _ => throw new ArgumentOutOfRangeException(nameof(SortBy), SortBy, "There is no string for specified sorting value")
                };

                return $"{base.Title} {sortingName.ToLower()}";
            }
        }

        public override SortBy DefaultSortBy => SortBy.Created;
    }
}
