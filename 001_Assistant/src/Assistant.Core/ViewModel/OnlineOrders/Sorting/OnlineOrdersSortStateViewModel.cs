/*
 * Holds the chosen online-order sort field and direction and builds the title for them. The
 * parameterless constructor starts at Aot with descending order. The title is the field's own
 * string when that field is the default, and otherwise the base title followed by the lowercased
 * field string.
 */
using System;
using Assistant.Data.Enums.Catalog;
using Assistant.Data.Enums.OnlineOrders;
using Assistant.Resources;
using Assistant.ViewModel.Abstract.Documents.Sorting;

namespace Assistant.ViewModel.OnlineOrders.Sorting
{
    public class OnlineOrdersSortStateViewModel : GenericSortStateViewModel<OnlineOrderSortBy>
    {
        private OnlineOrderSortBy _sortBy;

        public OnlineOrdersSortStateViewModel() : this(OnlineOrderSortBy.Aot, SortOrder.Desc) { }

        public OnlineOrdersSortStateViewModel(OnlineOrderSortBy sortBy, SortOrder sortOrder) : base(sortBy, sortOrder) { }

        public override string Title
        {
            get
            {
                // Any value other than the three listed, including None, makes reading Title throw
                // ArgumentOutOfRangeException.
                var sortByString = SortBy switch
                {
                    OnlineOrderSortBy.Aot => Strings.OnlineSortByDefault,
                    OnlineOrderSortBy.DocDate => Strings.OnlineSortByDate,
                    OnlineOrderSortBy.DocId => Strings.OnlineSortByDocId,
                    _ => throw new ArgumentOutOfRangeException(nameof(SortBy), SortBy, "There is no string for specified sorting value")
                };

                // For example, DocDate gives the base title, a space and the lowercased date
                // string, while Aot gives only its own string.
                return SortBy == DefaultSortBy ? sortByString : $"{base.Title} {sortByString.ToLower()}";
            }
        }
        public override OnlineOrderSortBy DefaultSortBy => OnlineOrderSortBy.Aot;
    }
}
