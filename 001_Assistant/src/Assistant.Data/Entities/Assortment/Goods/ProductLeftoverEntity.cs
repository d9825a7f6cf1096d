/*
 * Immutable per-market stock snapshot for one product. It holds the market id, name and prefix,
 * the rest, reserved and defect amounts, a distance as double, and an optional price. Values are
 * stored without checks, and Price is null when none was supplied.
 */
namespace Assistant.Data.Entities.Assortment.Goods
{
    public class ProductLeftoverEntity
    {
        public ProductLeftoverEntity(long marketId, string marketName, string prefix, decimal rest, double distance,
            decimal reserved, decimal defect, decimal? price)
        {
            MarketId = marketId;
            MarketName = marketName;
            Prefix = prefix;
            Rest = rest;
            Distance = distance;
            Reserved = reserved;
            Defect = defect;
            Price = price;
        }

        public long MarketId { get; }
        public string MarketName { get; }
        public string Prefix { get; }
        public decimal Rest { get; }
        public double Distance { get; }
        public decimal Reserved { get; }
        public decimal Defect { get; }
        public decimal? Price { get; }
    }
}
