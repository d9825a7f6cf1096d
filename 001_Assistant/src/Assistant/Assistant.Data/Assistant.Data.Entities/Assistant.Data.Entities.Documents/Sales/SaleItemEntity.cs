/*
 * Adds row, article, name, pack and pricing data to a sold good.
 */
namespace Assistant.Data.Entities.Documents.Sales;

public class SaleItemEntity(
    long rowId,
    long goodId,
    string barCode,
    decimal quantity,
    string articul,
    string goodName,
    long? packId,
    string packName,
    bool isInteger,
    decimal price,
    decimal priceNds,
    decimal lineTotal,
    decimal lineTotalNds)
    : SaleItemBaseEntity(goodId, barCode, quantity)
{
    public long RowId { get; } = rowId;

    public string Articul { get; } = articul;

    public string GoodName { get; } = goodName;

    public long? PackId { get; } = packId;

    public string PackName { get; } = packName;

    /// <summary>
    /// IsInteger is stored beside the decimal Quantity from the base, and nothing here rounds or
    /// checks the quantity against it.
    /// </summary>
    public bool IsInteger { get; } = isInteger;

    public decimal Price { get; } = price;

    public decimal PriceNds { get; } = priceNds;

    /// <summary>
    /// Prices and line totals are stored as given. Nothing here derives a line total from price and
    /// quantity.
    /// </summary>
    public decimal LineTotal { get; } = lineTotal;

    public decimal LineTotalNds { get; } = lineTotalNds;
}
