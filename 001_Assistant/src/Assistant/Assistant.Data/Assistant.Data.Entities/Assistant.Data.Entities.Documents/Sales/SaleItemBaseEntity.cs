/*
 * Identifies a sold good by id and barcode, with a decimal quantity.
 */
namespace Assistant.Data.Entities.Documents.Sales;

public class SaleItemBaseEntity(long goodId, string barCode, decimal quantity)
{
    public long GoodId { get; } = goodId;

    public string BarCode { get; } = barCode;

    public decimal Quantity { get; } = quantity;
}
