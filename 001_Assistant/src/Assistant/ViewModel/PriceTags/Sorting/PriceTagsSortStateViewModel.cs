/*
 * Sort state for price-tag lists; a new instance without arguments defaults to descending order,
 * and any order given is passed to the base.
 */
using Assistant.Data.Enums.Catalog;
using Assistant.ViewModel.Abstract.Documents.Sorting;

namespace Assistant.ViewModel.PriceTags.Sorting
{
    public class PriceTagsSortStateViewModel : SortStateBaseViewModel
    {
        public PriceTagsSortStateViewModel()
            : this(SortOrder.Desc)
        {
        }

        public PriceTagsSortStateViewModel(SortOrder sortOrder)
            : base(sortOrder)
        {
        }
    }
}
