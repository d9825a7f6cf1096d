/*
 * Fronts the products service for barcode lookup, product scanning, turning raw scans into product
 * codes, and stock queries. Each async method logs its input through RenrilioLogger.Trace, calls
 * the service and wraps or maps the returned DTOs into entities. Most service calls pass the
 * connectivity service's internet cancellation token, so those requests are tied to the connection
 * state. GetProductCodeFromScan is synchronous and uses no service.
 */
using Assistant.Data.Dtos.Assortment.Goods;
using Assistant.Data.Dtos.Assortment.ScanHistories;
using Assistant.Data.Entities.Assortment.Goods;
using Assistant.Data.Entities.Assortment.ScanHistories;
using Assistant.Extensions;
using Assistant.Mappers;
using Assistant.Managers;
using Assistant.Services;
using RENRILIO.Platform;
using RENRILIO.Reporting;

namespace Assistant.Managers;

public class ProductsManager: IProductsManager
{
    private readonly IProductsService _productsService;
    private readonly IConnectivityService _connectivityService;

   public ProductsManager(IProductsService productsService, IConnectivityService connectivityService)
    {
        _productsService = productsService;
        _connectivityService = connectivityService;
    }

    /// <summary>
    /// Unlike the other service calls in this class, this one passes no cancellation token, so the
    /// request is not tied to the connectivity token.
    /// </summary>
    public async Task<IList<string>> GetBarcodesAsync(long productId)
    {
        RenrilioLogger.Trace<ProductsManager>((nameof(productId), productId.ToString()));

        return await _productsService.GetBarcodesAsync(productId); 
    }

    /// <summary>
    /// Makes the same service call as ScanProductAsync but passes false for both boolean flags; the
    /// full history DTO that comes back is wrapped in a new HistoryProductEntity.
    /// </summary>
    public async Task<HistoryProductEntity> GetProductAsync(string productCode)
    {
        RenrilioLogger.Trace<ProductsManager>((nameof(productCode), productCode));

        var fullHistoryProductDto = await _productsService.ScanProductAsync(productCode, false, false, _connectivityService.InternetConnectionCancellationToken);

        return new HistoryProductEntity(fullHistoryProductDto);
    }

    /// <summary>
    /// Differs from GetProductAsync only in passing true for both flags to the service's
    /// ScanProductAsync.
    /// </summary>
    public async Task<HistoryProductEntity> ScanProductAsync(string productCode)
    {
        RenrilioLogger.Trace<ProductsManager>((nameof(productCode), productCode));

        var fullHistoryProductDto = await _productsService.ScanProductAsync(productCode, true, true, _connectivityService.InternetConnectionCancellationToken);

        return new HistoryProductEntity(fullHistoryProductDto);
    }

    public string GetProductCodeFromScan(string rawCode)
    {
        RenrilioLogger.Trace<ProductsManager>((nameof(rawCode), rawCode));

        // The check is ordinal and case-sensitive. For example, "4607001234567" has no "http" and
        // is returned unchanged, while any text containing lowercase "http" anywhere goes to
        // GetProductCodeFromQrCode. A null rawCode throws NullReferenceException here.
        if (!rawCode.Contains("http"))
        {
            return rawCode;
        }

        return rawCode.GetProductCodeFromQrCode();
    }

    public async Task<IList<ProductLeftoverEntity>> GetProductLeftoversAsync(
        string vendorCode)
    {
        RenrilioLogger.Trace<ProductsManager>((nameof(vendorCode), vendorCode));
        var productLeftovers = await _productsService.GetProductLeftoversAsync(vendorCode, _connectivityService.InternetConnectionCancellationToken);

        return ProductLeftoverMapper.Map(productLeftovers);
    }

    public async Task<IList<ProductRemaindersEntity>> GetProductRemaindersAsync(
        IList<long> productIds)
    {
        RenrilioLogger.Trace<ProductsManager>();

        var productRemainders = await _productsService.GetProductRemaindersAsync(productIds, _connectivityService.InternetConnectionCancellationToken);

        return ProductRemaindersMapper.Map(productRemainders);
    }
    
    public async Task<IList<ProductReservesEntity>> GetProductReservesAsync(long productId, long marketId)
    {
        RenrilioLogger.Trace<ProductsManager>();

        // Reserve details are fetched for one product within one market and are then mapped
        // through ProductLeftoverMapper.Map into ProductReservesEntity items.
        var productReserves = await _productsService.GetProductReservesDetailsAsync(productId, marketId, _connectivityService.InternetConnectionCancellationToken);

        return ProductLeftoverMapper.Map(productReserves);
    }
}
