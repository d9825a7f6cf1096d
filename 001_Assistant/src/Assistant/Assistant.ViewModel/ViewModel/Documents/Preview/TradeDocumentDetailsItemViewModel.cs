/*
 * Wraps one purchased product from a trade document as a list row. It formats the position total
 * with the currency text and, when the discount carries a positive old total, the old total as
 * well. The unit price it shows is the discount's old price when that is higher than the entity
 * price, otherwise the entity price; for example, an old price of 120 against a price of 100 gives
 * 120.
 */
using Assistant.Data.Entities.Assortment.Goods.Product;
using Assistant.Extensions;
    using Assistant.ViewModel.Abstract;
using RENRILIO.Localization.Facades;

namespace Assistant.ViewModel.Documents.Preview
{
    using Abstract;
    using Resources;

    /// <summary>
    /// Trade document product item.
    /// </summary>
    public class TradeDocumentDetailsItemViewModel : ProductItemBaseViewModel<PurchasedProductEntity>
    {
        /// <inheritdoc />
        public TradeDocumentDetailsItemViewModel(
            ILocalizationFacade localizationFacade,
            PurchasedProductEntity purchasedProductEntity) : base(localizationFacade, purchasedProductEntity)
        {
            // The total is formatted once here, so later changes to the entity are not reflected.
            TotalPrice = $"{purchasedProductEntity.TotalPositionPrice.ToPriceFormattedString()}{Strings.CurrencyUahText}";

            // A null Discount or a null TotalOldPrice fails the pattern, so the flag is false in
            // both cases.
            HasOldPrice = purchasedProductEntity.Discount is { TotalOldPrice: > 0 };

            // The flag guards the .Value read below, which would throw if TotalOldPrice had no
            // value.
            if (HasOldPrice)
                TotalOldPrice = $"{purchasedProductEntity.Discount.TotalOldPrice.Value.ToPriceFormattedString()}{Strings.CurrencyUahText}";
        }

        /// <summary>
        /// Count of products per price.
        /// </summary>
        public string QuantityPerPrice => $"{QuantityStringPresentation} x {Price?.ToPriceFormattedString()} {CurrencyPerQuantityType}";

        /// <summary>
        /// String presentation of quantity if product.
        /// </summary>
        public string QuantityStringPresentation => Entity.Quantity.ToFormattedString();

        /// <summary>
        /// Special product price.
        /// </summary>
        public string TotalPrice { get; }

        /// <summary>
        /// Stays null whenever HasOldPrice is false.
        /// </summary>
        public string TotalOldPrice { get; }

        /// <summary>
        /// Tells the view whether to show the old total.
        /// </summary>
        public bool HasOldPrice { get; }

        /// <inheritdoc />
        public override decimal? Price => Entity.Discount?.OldPrice > Entity.Price
            ? Entity.Discount.OldPrice
            : Entity.Price;
    }
}
