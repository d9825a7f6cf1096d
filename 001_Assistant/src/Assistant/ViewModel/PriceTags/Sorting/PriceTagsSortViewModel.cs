/*
 * Sort view model for price-tag lists, typed to PriceTagsSortStateViewModel and adding no behavior
 * of its own.
 */
using Assistant.ViewModel.Abstract.Documents.Sorting;

namespace Assistant.ViewModel.PriceTags.Sorting
{
    public class PriceTagsSortViewModel : SortBaseViewModel<PriceTagsSortStateViewModel>
    {
        public PriceTagsSortViewModel()
        {
        }
    }
}
