/*
 * A leftover row for markets other than the current one, adding nothing to
 * ProductLeftoverItemBaseViewModel beyond being a distinct type.
 */
using Assistant.Data.Entities.Assortment.Goods;
using RENRILIO.Localization.Facades;

namespace Assistant.ViewModel.ProductDetails.ProductLeftover;

public class ProductLeftoverItemViewModel : ProductLeftoverItemBaseViewModel
{
    public ProductLeftoverItemViewModel(ProductLeftoverEntity productLeftoverEntity, string unitsName, ILocalizationFacade localizationFacade) : base(productLeftoverEntity, unitsName, localizationFacade)
    {
    }
}
