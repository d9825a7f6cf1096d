/*
 * Groups an item's old price, total old price and total discount. Only the discount is required.
 */
namespace Assistant.Data.Entities.Documents.Sales;

public class DiscountEntity(decimal? oldPrice, decimal? totalOldPrice, decimal totalDiscount)
{
    public decimal? OldPrice { get; } = oldPrice;

    public decimal? TotalOldPrice { get; } = totalOldPrice;

    public decimal TotalDiscount { get; } = totalDiscount;
}
