using Assistant.Data.Dtos.Assortment.Goods;
using Assistant.Data.Dtos.Assortment.Goods.Product;
using Assistant.Data.Dtos.Assortment.ScanHistories;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Assistant.Services;

/// <summary>
/// Every call takes an optional token that defaults to none. A default token never cancels, so
/// callers that omit it cannot abort requests.
/// </summary>
public interface IProductsService
{
    /// <summary>
    /// Fetches one product by id. The same optional-token rule applies.
    /// </summary>
    Task<ProductDto> GetProductAsync(long productId, CancellationToken cancellationToken = default);

    /// <summary>
    /// Send product code to server for further data retrieval.
    /// </summary>
    /// <param name="productCode">Product code to send.</param>
    /// <param name="writeToHistory">Flag indicating that scanned product should be written to scan history</param>
    /// <param name="overrideHistory">True if scanned product should override current history collection data. False to append</param>
    /// <param name="cancellationToken">Optional token to cancel request</param>
    /// <returns>
    /// Task with <see cref="HistoryProductPropertiesDto"/>
    /// </returns>
    Task<HistoryProductPropertiesDto> ScanProductAsync(
        string productCode,
        bool writeToHistory,
        bool overrideHistory,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Send products code to server for further products left overs retrieval.
    /// </summary>
    /// <param name="vendorCode">Product vendor code.</param>
    /// <param name="cancellationToken">Optional token to cancel request.</param>
    /// <returns>
    /// Task with <see cref="IList{ProductLeftoverDto}"/>
    /// </returns>
    Task<IList<ProductLeftoverDto>> GetProductLeftoversAsync(
        string vendorCode,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Send products code to server for further diff stores order retrieval.
    /// </summary>
    /// <param name="productIds">Products ids</param>
    /// <param name="cancellationToken">Optional token to cancel request</param>
    Task<IList<ProductReminderDto>> GetProductRemaindersAsync(IList<long> productIds, CancellationToken cancellationToken = default);

    /// <summary>
    /// Returns every barcode of one product as strings.
    /// </summary>
    Task<IList<string>> GetBarcodesAsync(long productId, CancellationToken cancellationToken = default);

    /// <summary>
    /// Get product reserve details from server.
    /// </summary>
    /// <param name="cancellationToken">Optional token to cancel request</param>
    /// <returns>
    /// Task with <see cref="IList{ProductReservesDto}"/>
    /// </returns>
    Task<IList<ProductReservesDto>> GetProductReservesDetailsAsync(long productId, long marketId, CancellationToken cancellationToken = default);
}
