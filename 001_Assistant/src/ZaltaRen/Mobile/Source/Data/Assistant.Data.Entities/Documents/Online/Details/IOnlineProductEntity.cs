/*
 * Updatable product that also reports its status within an online order.
 */
using Assistant.Data.Entities.Assortment.Goods.Product;
using Assistant.Data.Enums.OnlineOrders;

namespace Assistant.Data.Entities.Documents.Online.Details;

public interface IOnlineProductEntity : IUpdatableProductEntity
{
    OnlineOrderProductItemStatus ProductStatus { get; }
}
