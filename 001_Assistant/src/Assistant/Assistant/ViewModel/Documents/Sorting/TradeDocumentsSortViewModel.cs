/*
 * Fills the sort picker for trade documents with two options, Created and Amount, each bound to
 * the shared ChangeSortByCommand. These are the only two values TradeDocumentsSortStateViewModel
 * can build a title for.
 */
using System.Collections.Generic;
using Assistant.Data.Enums.Catalog;
using Assistant.ViewModel.Abstract.Documents.Sorting;

namespace Assistant.ViewModel.Documents.Sorting
{
    public class TradeDocumentsSortViewModel : GenericDocumentSortViewModel<SortBy, TradeDocumentsSortStateViewModel>
    {
        public TradeDocumentsSortViewModel()
        {
            SortByItems.ReplaceWith(new List<SortByItemViewModel<SortBy>>
            {
                new(Resources.Strings.SortByCreatedString, SortBy.Created, ChangeSortByCommand),
                new(Resources.Strings.SortByAmountString, SortBy.Amount, ChangeSortByCommand)
            });
        }
    }
}
