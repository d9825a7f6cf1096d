/*
 * Trade product whose quantity and price can be changed and which reports whether it is in the
 * cart.
 */
using Assistant.Data.Entities.Documents.Sales;

namespace Assistant.Data.Entities;

public interface IMutableProductEntity : ITradeProductEntity
{
    decimal Quantity { get; }

    bool IsInCart { get; }

    /// <summary>
    /// The price is nullable, so a caller can clear it by passing null.
    /// </summary>
    void SetPrice(decimal? price);

    void SetQuantity(decimal quantity);
}
