/*
 * Product lookup contract: barcodes by product id, a product by code or by scan, turning a raw
 * scan into a product code, and leftovers, remainders and reserves looked up by vendor code,
 * product ids, or product plus market.
 */
using Assistant.Data.Entities.Assortment.Goods;
using Assistant.Data.Entities.Assortment.ScanHistories;

namespace Assistant.Managers;

public interface IProductsManager
{
    Task<IList<string>> GetBarcodesAsync(long productId);

    Task<HistoryProductEntity> GetProductAsync(string productCode);

    Task<HistoryProductEntity> ScanProductAsync(string productCode);

    string GetProductCodeFromScan(string rawCode);

    Task<IList<ProductLeftoverEntity>> GetProductLeftoversAsync(string vendorCode);

    Task<IList<ProductRemaindersEntity>> GetProductRemaindersAsync(IList<long> productIds);

    Task<IList<ProductReservesEntity>> GetProductReservesAsync(long productId, long marketId);
}
