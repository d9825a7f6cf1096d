/*
 * Wraps the service-document endpoints of the REST API, from listing and loading documents to the
 * delivery lookups, pricing and creation steps used when building one. Each method builds a path,
 * often by appending hand-made query strings, sends it through the shared RestClient and
 * deserializes the body with ErrorDto as the error shape. Most calls add the device-id header, but
 * GetWdcAsync and SendDocumentLinkAsync send none. CreateAsync relies on MergeObjects to flatten
 * its arrays and extra parameters into one JSON object.
 */
using Assistant.Common;
using Assistant.Data.Dtos;
using Assistant.Data.Dtos.Documents.Catalog;
using Assistant.Data.Dtos.Documents.Sales;
using Assistant.Data.Dtos.Documents.Services;
using Assistant.Data.Dtos.Documents.Services.Delivery;
using Assistant.Data.Dtos.Documents.Services.Delivery.Intervals;
using Assistant.Data.Dtos.Documents.Services.Metadata;
using Assistant.Extensions;
using RENRILIO.Data.Dtos.Paging;
using RENRILIO.Extensions;
using RENRILIO.Reporting;
using RENRILIO.Rest;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Assistant.Services
{
    public class TransportServicesService : RenrilioRestService, ITransportServicesService
    {
        public async Task<PaginatedDataDto<ServicesDocumentItemRootDto>> FilterDocumentsAsync(FilterDto filterDto, CancellationToken cancellationToken)
        {
            RenrilioLogger.Trace<TransportServicesService>();
            const string uri = "/api/v1/documents/services?";
            var filter = string.Empty;

            // The base uri already ends in '?', so the first pair starts without '&', and every
            // later pair is prefixed with one.
            filter += $"Page={filterDto.Paginate.Page}&PageSize={filterDto.Paginate.PageSize}";

            // Each selected state becomes its own repeated key, sent as its integer value. For
            // states 2 and 5 the text grows by '&Statuses=2&Statuses=5', and no states adds
            // nothing.
            filter = filterDto.States.Aggregate(filter, (current, state) => current + $"&Statuses={(int)state}");

            filter += $"&AuthorType={(int)filterDto.AuthorType}";

            if (filterDto.DateFrom.HasValue)
            {
                // Formatted with the invariant culture so the date text does not change with the
                // device's regional settings.
                filter += "&DateFrom=" + filterDto.DateFrom.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }

            if (filterDto.DateTo.HasValue)
            {
                filter += "&DateTo=" + filterDto.DateTo.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }

            // A zero or negative amount means no bound, so the key is left out entirely.
            if (filterDto.AmountFrom > 0)
            {
                filter += $"&AmountFrom={filterDto.AmountFrom}";
            }

            if (filterDto.AmountTo > 0)
            {
                filter += $"&AmountTo={filterDto.AmountTo}";
            }

            // Interpolating true yields 'True', so the query carries includeQuickActions=True.
            filter += $"&includeQuickActions={true}";
            // Field and direction come from their enum descriptions joined by a single space. For
            // example, a field described as 'date' with order 'desc' gives '&order=date desc'.
            filter += "&order=" + filterDto.Sort.Field.GetDescription() + " " + filterDto.Sort.Order.GetDescription();

            var headers = RequestHeadersConstants.DeviceIdRequestHeader;

            var transportDocumentsModelsResponse = await RestClient.SendAsync(HttpMethod.Get, uri + filter, headers, null, cancellationToken: cancellationToken);

            return await transportDocumentsModelsResponse.ReturnResultAsync<PaginatedDataDto<ServicesDocumentItemRootDto>, ErrorDto>();
        }

        public async Task<ServicesDocumentRootDto> GetTransportDocumentFromId(long id, CancellationToken cancellationToken)
        {
            RenrilioLogger.Trace<TransportServicesService>();
            var uri = RestResources.Documents.Services.GetDocumentById(id);
            // This text is appended directly to the resource path, with no '?' or '&' added here.
            var filter = $"includeQuickActions={true}";
            var headers = RequestHeadersConstants.DeviceIdRequestHeader;

            var transportDocumentModelResponse = await RestClient.SendAsync(HttpMethod.Get, uri + filter, headers, null, cancellationToken: cancellationToken);

            return await transportDocumentModelResponse.ReturnResultAsync<ServicesDocumentRootDto, ErrorDto>();
        }

        public async Task SendDocumentLinkAsync(SendDocumentLinkDto sendSaleDocumentDto, CancellationToken cancellationToken)
        {
            RenrilioLogger.Trace<TransportServicesService>();
            var stringContent = new StringContent(JsonConvert.SerializeObject(sendSaleDocumentDto), Encoding.UTF8, "application/json");

            const string url = "/api/v1/documents/services/share/send";

            var response = await RestClient.SendAsync(HttpMethod.Post, url, stringContent, cancellationToken);
            // Failure is handled by EnsureSuccessResponse rather than ReturnApiExceptionAsync, and
            // this call sends no device-id header.
            response.EnsureSuccessResponse();
        }

        public async Task<List<CityDto>> GetDeliveryCities(string city, string[] polygonSettlementIds, CancellationToken cancellationToken)
        {
            RenrilioLogger.Trace<TransportServicesService>();
            var url = RestResources.Documents.Services.Delivery.GetCities(city);
            // A null array yields null, and concatenating null leaves url unchanged, while an
            // empty array yields an empty string. Ids '7' and '9' add
            // '&polygonSettlementIds=7&polygonSettlementIds=9'.
            var polygonSettlementIdsArray = polygonSettlementIds?.Aggregate(string.Empty, (current, settlementId) => current + "&polygonSettlementIds=" + settlementId);
            var headers = RequestHeadersConstants.DeviceIdRequestHeader;
            var response = await RestClient.SendAsync(HttpMethod.Get, url + polygonSettlementIdsArray, headers, null, cancellationToken: cancellationToken);

            return await response.ReturnResultAsync<List<CityDto>, ErrorDto>();
        }

        public async Task<List<StreetDto>> GetDeliveryStreets(string cityId, string street, CancellationToken cancellationToken)
        {
            RenrilioLogger.Trace<TransportServicesService>();
            var url = RestResources.Documents.Services.Delivery.GetStreets(cityId, street);

            var headers = RequestHeadersConstants.DeviceIdRequestHeader;
            var response = await RestClient.SendAsync(HttpMethod.Get, url, headers, null, cancellationToken: cancellationToken);

            return await response.ReturnResultAsync<List<StreetDto>, ErrorDto>();
        }

        public async Task<DeliveryTypeIntervalsDto[]> GetTimeIntervalsAsync(long? marketId, CancellationToken cancellationToken)
        {
            RenrilioLogger.Trace<TransportServicesService>();
            // marketId may be null and is passed on as is to build the path.
            var url = RestResources.Documents.Services.Delivery.GetMarketIntervals(marketId);

            var headers = RequestHeadersConstants.DeviceIdRequestHeader;
            var response = await RestClient.SendAsync(HttpMethod.Get, url, headers, null, cancellationToken: cancellationToken);

            return await response.ReturnResultAsync<DeliveryTypeIntervalsDto[], ErrorDto>();
        }

        public async Task<DeliveryCostDto[]> GetPreCostAsync(List<KeyValuePair<string, object>> parameters, CancellationToken cancellationToken)
        {
            RenrilioLogger.Trace<TransportServicesService>();
            const string url = "/api/v1/documents/services/delivery/pre-cost?";
            var headers = RequestHeadersConstants.DeviceIdRequestHeader;
            // Every pair is prefixed with '&', including the first, so after the trailing '?' the
            // query reads '?&key=value'. A parameter ("marketId", 3) adds '&marketId=3', with
            // values written as their default string form. A null list makes Aggregate throw
            // ArgumentNullException.
            var filter = parameters.Aggregate(string.Empty, (current, parameter) => current + $"&{parameter.Key}={parameter.Value}");
            var response = await RestClient.SendAsync(HttpMethod.Get, url + filter, headers, null, cancellationToken: cancellationToken);
            return await response.ReturnResultAsync<DeliveryCostDto[], ErrorDto>();
        }

        public async Task<ServicesDocumentShortDto> CreateAsync(ServicesCreateDocumentDto[] docs, DeliveryCostDto[] goods, WdcUpdateDto[] wdcs, bool shouldRoll, List<KeyValuePair<string, object>> parameters, CancellationToken cancellationToken)
        {
            RenrilioLogger.Trace<TransportServicesService>();
            var url = RestResources.Documents.Services.Create(shouldRoll);
            var headers = RequestHeadersConstants.DeviceIdRequestHeader;
            // ToDictionary throws ArgumentException if two parameters share a key, so keys must be
            // unique.
            var properties = parameters.ToDictionary(x => x.Key, x => x.Value);
            // The anonymous type's property names become the JSON keys docs, goods and wdcs.
            var postObj = new { docs, goods, wdcs };
            // Extra parameters are merged over those three keys, so a parameter named goods would
            // replace the goods array.
            var stringContent = new StringContent(JsonConvert.SerializeObject(MergeObjects(postObj, properties)), Encoding.UTF8, "application/json");
            var response = await RestClient.SendAsync(HttpMethod.Post, url, headers, stringContent, cancellationToken: cancellationToken);

            return await response.ReturnResultAsync<ServicesDocumentShortDto, ErrorDto>();
        }

        public async Task<DocumentStateWithQuickActionDto> ChangeDocumentStatusAsync(string uri, string method, Dictionary<string, object> requestUrlParams, CancellationToken cancellationToken)
        {
            RenrilioLogger.Trace<TransportServicesService>();
            var headers = RequestHeadersConstants.DeviceIdRequestHeader;
            var url = uri;
            // Despite its name, requestUrlParams is sent as the JSON body, not as query values.
            HttpContent content = new StringContent(JsonConvert.SerializeObject(requestUrlParams), Encoding.UTF8,
               "application/json");
            // Both the verb and the address come entirely from the caller, so this one method
            // sends whatever request it is handed.
            var response = await RestClient.SendAsync(new HttpMethod(method), url, headers, content, cancellationToken: cancellationToken);
            return await response.ReturnResultAsync<DocumentStateWithQuickActionDto, ErrorDto>();
        }

        public async Task<IEnumerable<ServicesWdcDto>> GetWdcAsync(long[] documentsIds, CancellationToken cancellationToken,
            int deliveryType = 1, long? transportDocumentId = null)
        {
            RenrilioLogger.Trace<TransportServicesService>();
            // With a transport document id, the id-specific resource is used, and otherwise the
            // general one; deliveryType is passed to both.
            var url = transportDocumentId.HasValue ? RestResources.Documents.Services.GetWdc((long)transportDocumentId, deliveryType) : RestResources.Documents.Services.GetWdc(deliveryType);
            // Each id adds '&', the DocumentIds query name, '=' and the id. A null array throws
            // and an empty one adds nothing. Unlike the other GET calls here, no device-id header
            // is sent.
            var filter = documentsIds.Aggregate(string.Empty, (current, id) => current + $"&{RestResourceQueriesConstants.DocumentIds}={id}");
            var response = await RestClient.SendAsync(HttpMethod.Get, url + filter, cancellationToken: cancellationToken);
            return await response.ReturnResultAsync<IEnumerable<ServicesWdcDto>, ErrorDto>();
        }

        /// <summary>
        /// Used for merging dto's before post
        /// </summary>
        /// <param name="dictionary">A dictionary whose entries override the object's properties</param>
        /// <param name="obj1">A plain object</param>
        /// <example>
        /// var postObj = new { docs, goods, wdcs };
        ///     var stringContent = new StringContent(JsonConvert.SerializeObject(MergeObjects(postObj, properties))
        /// </example>
        public object MergeObjects(object obj1, IDictionary<string, object> dictionary)
        {
            var dict = new Dictionary<string, object>();

            // Copies every public property of obj1 by reflection. A null obj1 throws
            // NullReferenceException on GetType.
            foreach (var property in obj1.GetType().GetProperties())
            {
                dict[property.Name] = property.GetValue(obj1);
            }

            foreach (var item in dictionary)
            {
                // Dictionary entries are written second, so they win on a shared key. For example,
                // {docs=A, goods=B, wdcs=C} merged with {goods=D, note=E} gives {docs=A, goods=D,
                // wdcs=C, note=E}.
                dict[item.Key] = item.Value;
            }

            // Returned as a plain dictionary, which Json.NET serializes as one JSON object with
            // these keys.
            return dict;
        }

        public async Task<CategoryDto[]> GetMetadataAsync(CancellationToken cancellationToken)
        {
            RenrilioLogger.Trace<TransportServicesService>();

            var headers = RequestHeadersConstants.DeviceIdRequestHeader;
            var response = await RestClient.SendAsync(HttpMethod.Get, "/api/v1/documents/services/metadata/edit", headers, null, cancellationToken: cancellationToken);

            return await response.ReturnResultAsync<CategoryDto[], ErrorDto>();
        }
    }
}
