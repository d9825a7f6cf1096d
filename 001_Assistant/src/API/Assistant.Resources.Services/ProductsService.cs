/*
 * Reads product data from the assortment API: barcodes, a single product card, scan results,
 * global stock by vendor code, remainders and reserve details. Every method writes a trace entry,
 * builds a path through RestResources.Assortments, sends a GET with the inherited RestClient and
 * deserializes the body with ReturnResultAsync. The card, scan, leftover and remainder calls also
 * translate failures into domain exceptions. A NotFoundException becomes ProductNotFoundException,
 * an ApiException with status 423 becomes ProductIsAutException, and any other ApiException is
 * rethrown unchanged. The card, scan and leftover calls put the language from
 * AppHelper.GetCurrentLanguage into the URL.
 */
using Assistant.Common;
using Assistant.Data.Dtos;
using Assistant.Data.Dtos.Assortment.Goods;
using Assistant.Data.Dtos.Assortment.Goods.Product;
using Assistant.Data.Dtos.Assortment.ScanHistories;
using Assistant.Exceptions;
using RENRILIO.Exceptions;
using RENRILIO.Extensions;
using RENRILIO.Reporting;
using RENRILIO.Rest;

namespace Assistant.Services;

public class ProductsService : RenrilioLocalizableRestService, IProductsService
{
    public async Task<IList<string>> GetBarcodesAsync(long productId,
        CancellationToken cancellationToken = new CancellationToken())
    {
        RenrilioLogger.Trace<ProductsService>(("productId", productId.ToString()));

        var url = RestResources.Assortments.Products.GetBarcodesById(productId);
        var response = await RestClient.SendAsync(HttpMethod.Get, url, cancellationToken: cancellationToken);

        // Unlike the other methods, this uses the ReturnResultAsync overload with no error DTO
        // type.
        var barcodeResult = await response.ReturnResultAsync<IList<string>>();

        return barcodeResult;
    }

    public async Task<ProductDto> GetProductAsync(long productId, CancellationToken cancellationToken = default)
    {
        RenrilioLogger.Trace<ProductsService>(("productId", productId.ToString()));

        // The language is read on each call and sent as the Lang query value, so the request
        // reflects the language in effect at call time.
        var language = AppHelper.GetCurrentLanguage();
        var url = RestResources.Assortments.Products.GetById(productId, language);
        var response = await RestClient.SendAsync(HttpMethod.Get, url, cancellationToken: cancellationToken);

        try
        {
            // The await must sit inside the try so that exceptions thrown while reading the
            // response reach the catch blocks below; returning the task without awaiting would let
            // them escape untranslated.
            return await response.ReturnResultAsync<ProductDto, ErrorDto>();
        }
        catch (NotFoundException exception)
        {
            throw new ProductNotFoundException(productId, exception);
        }
        catch (ApiException ex)
        {
            // Status 423 is singled out. This ProductIsAutException gets only the product ID, so
            // the original ApiException is not kept as an inner exception, unlike in the scan and
            // leftover paths.
            if (ex.StatusCode == 423) //LOCKED
            {
                throw new ProductIsAutException(productId);
            }

            // A bare throw keeps the original stack trace for every other API status.
            throw;
        }
    }

    public async Task<HistoryProductPropertiesDto> ScanProductAsync(string productCode, bool writeToHistory, bool overrideHistory, CancellationToken cancellationToken = default)
    {
        RenrilioLogger.Trace<SalesService>(
            ("productCode", productCode),
            ("writeToHistory", writeToHistory.ToString()),
            ("overrideHistory", overrideHistory.ToString()));

        var language = AppHelper.GetCurrentLanguage();
        // Both flags are interpolated as True or False, so code 123 with true and false gives
        // scan/123?writeToHistory=True&overrideHistory=False followed by the Lang value.
        var url = RestResources.Assortments.Scans.Scan(productCode, writeToHistory, overrideHistory, language);
        var response = await RestClient.SendAsync(HttpMethod.Get, url, cancellationToken: cancellationToken);

        try
        {
            return await response.ReturnResultAsync<HistoryProductPropertiesDto, ErrorDto>();
        }
        catch (NotFoundException exception)
        {
            throw new ProductNotFoundException(productCode, exception);
        }
        catch (ApiException ex)
        {
            if (ex.StatusCode == 423) //LOCKED
            {
                throw new ProductIsAutException(productCode, ex);
            }

            throw;
        }
    }


    public async Task<IList<ProductLeftoverDto>> GetProductLeftoversAsync(string vendorCode, CancellationToken cancellationToken = default)
    {
        RenrilioLogger.Trace<ProductsService>(("vendorCode", vendorCode));

        var language = AppHelper.GetCurrentLanguage();
        var url = RestResources.Assortments.Products.Leftover(vendorCode, language);
        var response = await RestClient.SendAsync(HttpMethod.Get, url, cancellationToken: cancellationToken);

        try
        {
            return await response.ReturnResultAsync<IList<ProductLeftoverDto>, ErrorDto>();
        }
        catch (NotFoundException exception)
        {
            throw new ProductNotFoundException(vendorCode, exception);
        }
        catch (ApiException ex)
        {
            if (ex.StatusCode == 423) //LOCKED
            {
                throw new ProductIsAutException(vendorCode, ex);
            }

            throw;
        }
    }

    public async Task<IList<ProductReminderDto>> GetProductRemaindersAsync(IList<long> productIds, CancellationToken cancellationToken = default)
    {
        RenrilioLogger.Trace<ProductsService>(nameof(GetProductRemaindersAsync));
        var url = RestResources.Assortments.Products.Remainders(productIds);
        var deviceIdHeader = RequestHeadersConstants.DeviceIdRequestHeader;
        // Only this call in the class adds the device ID header, passed as the third argument to
        // SendAsync.
        var response = await RestClient.SendAsync(HttpMethod.Get, url, deviceIdHeader, cancellationToken: cancellationToken);

        try
        {
            return await response.ReturnResultAsync<IList<ProductReminderDto>, ErrorDto>();
        }
        catch (NotFoundException exception)
        {
            // The whole ID list is handed to the exception rather than a single ID.
            throw new ProductNotFoundException(productIds, exception);
        }
        catch (ApiException ex)
        {
            if (ex.StatusCode == 423) //LOCKED
            {
                throw new ProductIsAutException(productIds, ex);
            }

            throw;
        }
    }

    public async Task<IList<ProductReservesDto>> GetProductReservesDetailsAsync(long productId, long marketId, CancellationToken cancellationToken = default)
    {
        RenrilioLogger.Trace<ProductsService>(nameof(GetProductReservesDetailsAsync));
        var url = RestResources.Assortments.Products.ReserveDetails(productId, marketId);
        var response = await RestClient.SendAsync(HttpMethod.Get, url, cancellationToken: cancellationToken);

        // No exception translation here, so whatever ReturnResultAsync throws reaches the caller
        // untranslated.
        return await response.ReturnResultAsync<IList<ProductReservesDto>, ErrorDto>();
    }
}
