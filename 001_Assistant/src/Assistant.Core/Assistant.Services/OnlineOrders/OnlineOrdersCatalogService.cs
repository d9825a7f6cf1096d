/*
 * Wraps the online-order REST endpoints. Each method logs a trace and builds a URL from
 * RestResources or a literal path. It then sends the request through the inherited RestClient and
 * turns the response into a DTO with ReturnResultAsync, using ErrorDto as the error shape. Most
 * calls attach the DeviceIdRequestHeader set, but the cancel-type and assigned-employee calls send
 * none. Filtering builds a query string from the filter DTO, and the reads fetch categories,
 * filters, or one order by barcode or id. The two PATCH methods serialize their DTO to JSON and
 * return the order details the server sends back.
 */
using Assistant.Data.Dtos;
using Assistant.Data.Dtos.Documents.Catalog.Search;
using Assistant.Data.Dtos.Documents.Online;
using Assistant.Data.Dtos.Documents.Online.Details;
using Assistant.Data.Dtos.Documents.Online.Filtering;
using Assistant.Common;
using RENRILIO.Data.Dtos.Paging;
using RENRILIO.Exceptions;
using RENRILIO.Extensions;
using RENRILIO.Reporting;
using RENRILIO.Rest;
using Newtonsoft.Json;
using System.Text;

namespace Assistant.Services.OnlineOrders
{
    /// <inheritdoc />
    public class OnlineOrdersCatalogService : RenrilioRestService, IOnlineOrdersCatalogService,
        IBaseDocumentCatalogService<OnlineOrderItemRootDto, OnlineOrderFilterDto>
    {
        /// <inheritdoc />
        public async Task<PaginatedDataDto<OnlineOrderItemRootDto>> FilterDocumentsAsync(OnlineOrderFilterDto filterDto,
            CancellationToken cancellationToken)
        {
            RenrilioLogger.Trace<OnlineOrdersCatalogService>();

            // The page and page size come from the filter's Paginate block, and the filter and
            // sort pairs built below are appended to this URL afterwards.
            var queryUrl = RestResources.Documents.OnlineOrders.Get(filterDto.Paginate.Page, filterDto.Paginate.PageSize);
            // Folds every filter key/value pair into one string, starting from empty, with each
            // pair prefixed by '&'. For pairs status=new and type=pickup the result is
            // "&status=new&type=pickup", and an empty filter set leaves it empty.
            var queryParams = filterDto.FilterProperties.Aggregate(string.Empty, (current, filter) => current + $"&{filter.Key}={filter.Value}");

            // A sort field that is unset, or one named "Aot", adds no order parameter at all.
            if (filterDto.Sort.FieldName is not null && filterDto.Sort.FieldName != "Aot")
            {
                // Field and direction go into one value separated by a space, so field "date" with
                // direction desc gives "&order=date desc".
                queryParams += $"&order={filterDto.Sort.FieldName} {filterDto.Sort.Direction}";
            }

            var requestHeaders = RequestHeadersConstants.DeviceIdRequestHeader;
            // A GET of the paged URL with the filter and sort pairs joined directly onto it, and
            // no body.
            var response = await RestClient.SendAsync(HttpMethod.Get, queryUrl + queryParams, requestHeaders, null, cancellationToken);
            // The body is read as a page of order root DTOs, and error responses are read into
            // ErrorDto.
            return await response.ReturnResultAsync<PaginatedDataDto<OnlineOrderItemRootDto>, ErrorDto>();
        }

        /// <inheritdoc />
        public async Task<OnlineOrderItemRootDto> SearchDocumentAsync(SearchDocumentQueryDto searchDocumentQueryDto,
            CancellationToken cancellationToken)
        {
            RenrilioLogger.Trace<OnlineOrdersCatalogService>();

            // A null or empty barcode fails here with ShouldNotBeNullException, before any request
            // is made.
            if (string.IsNullOrEmpty(searchDocumentQueryDto.Barcode))
            {
                throw new ShouldNotBeNullException(nameof(searchDocumentQueryDto.Barcode));
            }

            // The second argument is false here, while the details and status-change calls pass
            // true to GetOrder.
            var queryUrl = RestResources.Documents.OnlineOrders.GetOrderFromBarcode(searchDocumentQueryDto.Barcode, false);
            var requestHeaders = RequestHeadersConstants.DeviceIdRequestHeader;
            var response = await RestClient.SendAsync(HttpMethod.Get, queryUrl, requestHeaders, null, cancellationToken);

            return await response.ReturnResultAsync<OnlineOrderItemRootDto, ErrorDto>();
        }

        /// <inheritdoc />
        public async Task<IList<OnlineOrderCategoryItemDto>> GetOnlineOrdersCategoriesAsync(CancellationToken cancellationToken)
        {
            RenrilioLogger.Trace<OnlineOrdersCatalogService>();

            var requestHeaders = RequestHeadersConstants.DeviceIdRequestHeader;
            // Categories and filters use literal paths instead of RestResources.
            var response = await RestClient.SendAsync(HttpMethod.Get, "/api/v2/online-orders/documents/categories", requestHeaders, null, cancellationToken);

            return await response.ReturnResultAsync<IList<OnlineOrderCategoryItemDto>, ErrorDto>();
        }

        /// <inheritdoc />
        public async Task<OnlineOrderFiltersDto> GetOnlineOrdersFiltersAsync(CancellationToken cancellationToken)
        {
            RenrilioLogger.Trace<OnlineOrdersCatalogService>();

            var requestHeaders = RequestHeadersConstants.DeviceIdRequestHeader;
            var response = await RestClient.SendAsync(HttpMethod.Get, "/api/v2/online-orders/documents/categories/filters", requestHeaders, null, cancellationToken);

            return await response.ReturnResultAsync<OnlineOrderFiltersDto, ErrorDto>();
        }

        /// <summary>
        /// Loads one order's details by id. ChangeDocumentStatusAsync PATCHes this same URL, so
        /// both return the same details shape.
        /// </summary>
        public async Task<OnlineOrderDetailsRootDto> GetOnlineOrderDetails(long orderId, CancellationToken cancellationToken)
        {
            RenrilioLogger.Trace<OnlineOrdersCatalogService>();

            var requestUrl = RestResources.Documents.OnlineOrders.GetOrder(orderId, true);
            var requestHeaders = RequestHeadersConstants.DeviceIdRequestHeader;
            var response = await RestClient.SendAsync(HttpMethod.Get, requestUrl, requestHeaders, null, cancellationToken);

            return await response.ReturnResultAsync<OnlineOrderDetailsRootDto, ErrorDto>();
        }

        public async Task<OnlineOrderDetailsRootDto> ChangeDocumentStatusAsync(long orderId, ChangeOnlineOrderDocumentStatusDto changeDocumentStatusDto, CancellationToken cancellationToken)
        {
            RenrilioLogger.Trace<OnlineOrdersCatalogService>();
            // The status DTO is sent as a UTF-8 JSON body.
            var requestBody = new StringContent(JsonConvert.SerializeObject(changeDocumentStatusDto), Encoding.UTF8,
                "application/json");
            var requestHeaders = RequestHeadersConstants.DeviceIdRequestHeader;
            var url = RestResources.Documents.OnlineOrders.GetOrder(orderId, true);

            // A PATCH on the order URL, and the response body holds the order details after the
            // change, which is what the caller gets back.
            var response = await RestClient.SendAsync(HttpMethod.Patch, url, requestHeaders, requestBody, cancellationToken);

            return await response.ReturnResultAsync<OnlineOrderDetailsRootDto, ErrorDto>();
        }


        public async Task<OnlineOrderDetailsRootDto> UpdateOnlineOrderGoodQuantity(
            long orderId,
            long goodId,
            UpdateOnlineOrderGoodQuantityDto patchGoodQuantityDto,
            CancellationToken cancellationToken)
        {
            RenrilioLogger.Trace<OnlineOrdersCatalogService>();

            var requestBody = new StringContent(
                JsonConvert.SerializeObject(patchGoodQuantityDto),
                Encoding.UTF8,
                "application/json");

            var baseRequestHeaders = RequestHeadersConstants.DeviceIdRequestHeader;

            // The URL names both the order and the good, so the quantity change targets one line
            // of one order.
            var url = RestResources.Documents.OnlineOrders.PatchOnlineOrderGoodQuantity(orderId, goodId);

            var response = await RestClient.SendAsync(HttpMethod.Patch, url, baseRequestHeaders, requestBody, cancellationToken);

            return await response.ReturnResultAsync<OnlineOrderDetailsRootDto, ErrorDto>();
        }
        /// <summary>
        /// Sends no request headers and reads the result without an error type argument, unlike the
        /// other calls here.
        /// </summary>
        public async Task<List<CancelTypeDto>> GetOnlineOrderCancelTypes(CancellationToken cancellationToken)
        {
            RenrilioLogger.Trace<OnlineOrdersCatalogService>();

            var requestUrl = RestResources.Documents.OnlineOrders.GetOrderCancelTypes;
            var response = await RestClient.SendAsync(HttpMethod.Get, requestUrl, cancellationToken: cancellationToken);
            return await response.ReturnResultAsync<List<CancelTypeDto>>();
        }
        public async Task<string> GetAssignedEmployeesListUrlSegmentAsync(long? employeeId, CancellationToken cancellationToken)
        {
            RenrilioLogger.Trace<OnlineOrdersCatalogService>();

            var requestUrl = RestResources.Documents.OnlineOrders.GetAssignedEmployeesListUrlSegment(employeeId);
            var response = await RestClient.SendAsync(HttpMethod.Get, requestUrl, cancellationToken: cancellationToken);

            // Returns the response body as text without deserializing it.
            return await response.Content.ReadAsStringAsync(cancellationToken);
        }
    }
}
