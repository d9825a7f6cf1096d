/*
 * Product row used in the price-label history details list; it adds nothing to the product base
 * view model and only passes the localization facade and the product entity through.
 */
using Assistant.Data.Entities;
using Assistant.ViewModel.Abstract;
using RENRILIO.Localization.Facades;

namespace Assistant.ViewModel.PriceTags.Preview
{
    public class PriceTagsHistoryDetailsItemViewModel : ProductItemBaseViewModel<IProductEntity>
    {
        public PriceTagsHistoryDetailsItemViewModel(
            ILocalizationFacade localizationFacade,
            IProductEntity productEntity)
            : base(localizationFacade, productEntity)
        {
        }
    }
}
