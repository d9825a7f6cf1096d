/*
 * Product line that adds a discount and a total position price to the mutable product. Its
 * ValidateQuantity override drops the minimum-step and stock rules and only rounds with the
 * parameterless Round, then truncates for integer units. Because the base constructor calls this
 * virtual method, the starting quantity also goes through the override.
 */
using Assistant.Data.Entities.Documents.Sales;
using Assistant.Extensions;

namespace Assistant.Data.Entities.Assortment.Goods.Product
{
    public class PurchasedProductEntity : MutableProductEntity
    {
        public PurchasedProductEntity (
            IProductEntity productEntity,
            decimal totalPositionPrice,
            DiscountEntity discount,
            long ndsTypeId,
            decimal ndsValue,
            bool isForRequest,
            decimal quantity = 1,
            long? documentId = null) : base (
            productEntity, ndsTypeId, ndsValue, isForRequest, quantity, documentId)
        {
            Discount = discount;
            TotalPositionPrice = totalPositionPrice;
        }

        public DiscountEntity Discount { get; }
        public decimal TotalPositionPrice { get; }

        public override decimal ValidateQuantity (decimal quantity)
        {
            quantity = quantity.Round();
            
            return quantity.TruncateIfInteger(Product.UnitEntity.IsInteger);
        }
    }
}
