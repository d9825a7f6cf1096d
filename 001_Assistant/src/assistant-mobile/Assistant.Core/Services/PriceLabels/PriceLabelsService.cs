/*
 * Calls the server's price-label document endpoints: fetch by id, create, and change status. Each
 * call carries the device-id header and serializes any body to UTF-8 JSON. The request goes
 * through the shared RestClient, and the reply is read as PriceLabelDto with ErrorDto as the error
 * type.
 */
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Assistant.Data.Dtos;
using Assistant.Data.Dtos.Documents;
using Assistant.Data.Dtos.Documents.PriceLabels;
using Assistant.Common;
using Assistant.Data.Dtos.Documents.Sales.Update;
using RENRILIO.Extensions;
using RENRILIO.Reporting;
using RENRILIO.Rest;
using Newtonsoft.Json;
using Assistant.Data.Dtos.Documents.Sales;

namespace Assistant.Services
{
	public class PriceLabelsService : RenrilioRestService, IPriceLabelsService
	{
		public async Task<PriceLabelDto> GetDocumentAsync(long documentId, CancellationToken cancellationToken)
		{
			RenrilioLogger.Trace<PriceLabelsService>(nameof(GetDocumentAsync));

			string resourceUrl = RestResources.Documents.PriceLabels.GetById(documentId);
			var httpHeaders = RequestHeadersConstants.DeviceIdRequestHeader;

			// The outer await yields the response, and the inner one the parsed document. The
			// cancellation token is passed to the send only, not to reading the result.
			return await (await RestClient.SendAsync(HttpMethod.Get, resourceUrl, httpHeaders, cancellationToken: cancellationToken))
				.ReturnResultAsync<PriceLabelDto, ErrorDto>();
		}

		public async Task<PriceLabelDto> CreateDocumentAsync(PriceLabelToCreateDocumentDto priceLabelToCreateDocumentDto, CancellationToken cancellationToken)
		{
			RenrilioLogger.Trace<PriceLabelsService>(nameof(CreateDocumentAsync));

			string resourceUrl = RestResources.Documents.PriceLabels.Create;
			var content = new StringContent(JsonConvert.SerializeObject(priceLabelToCreateDocumentDto), Encoding.UTF8, "application/json");
			var httpHeaders = RequestHeadersConstants.DeviceIdRequestHeader;

			// Unlike invoice and order creation, the created price label is returned without an
			// IsRolled check.
			return await (await RestClient.SendAsync(HttpMethod.Post, resourceUrl, httpHeaders, content, cancellationToken))
				.ReturnResultAsync<PriceLabelDto, ErrorDto>();
		}

		public async Task<DocumentStateDto> ChangeDocumentStatusAsync(ChangeDocumentStatusDto changeDocumentStatusDto, CancellationToken cancellationToken)
		{
			RenrilioLogger.Trace<PriceLabelsService>(nameof(ChangeDocumentStatusAsync));

			string resourceUrl = RestResources.Documents.PriceLabels.ManageStatus;
			var content = new StringContent(JsonConvert.SerializeObject(changeDocumentStatusDto), Encoding.UTF8, "application/json");
			var httpHeaders = RequestHeadersConstants.DeviceIdRequestHeader;

			// The reply is a full PriceLabelDto, but only its DocumentState is returned to the
			// caller.
			var order = await (await RestClient.SendAsync(HttpMethod.Put, resourceUrl, httpHeaders, content, cancellationToken))
				.ReturnResultAsync<PriceLabelDto, ErrorDto>();

			return order.DocumentState;
		}
	}
}
