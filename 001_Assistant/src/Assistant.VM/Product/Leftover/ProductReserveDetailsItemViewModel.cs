/*
 * Read-only row for one reserve of a product. It copies the document name and quantity from the
 * entity and turns the creation date into display text once, at construction, through
 * GetFormattedCreationDate.
 */
using Assistant.Data.Entities;
using Assistant.Data.Entities.Assortment.Goods;
using Assistant.Extensions;
using RENRILIO.Localization.Facades;
using RENRILIO.Localization.ViewModels;

namespace Assistant.ViewModel.Product.Leftover
{
    public class ProductReserveDetailsItemViewModel : MvxLocalizableItemViewModel
    {
        public ProductReserveDetailsItemViewModel(ProductReservesEntity reservesEntity,
            ILocalizationFacade localizationFacade) : base(localizationFacade)
        {
            DocName = reservesEntity.DocName;
            Quantity = reservesEntity.Quantity;
            Created = reservesEntity.Created.GetFormattedCreationDate();
        }

        public string DocName { get; }

        public decimal Quantity { get; }

        public string Created { get; }
    }
}
