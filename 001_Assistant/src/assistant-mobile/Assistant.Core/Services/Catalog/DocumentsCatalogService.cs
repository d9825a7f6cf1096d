using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Assistant.Data.Dtos;
using Assistant.Data.Dtos.Documents.Catalog;
using Assistant.Data.Dtos.Documents.Catalog.Search;
using Assistant.Data.Dtos.Documents.Services;
using Assistant.Common;
using RENRILIO.Data.Dtos.Paging;
using RENRILIO.Extensions;
using RENRILIO.Reporting;
using RENRILIO.Rest;
using Newtonsoft.Json;

namespace Assistant.Services
{
	public class DocumentsCatalogService : RenrilioRestService, IDocumentsCatalogService
	{
		public async Task<PaginatedDataDto<DocumentItemDto>> FilterDocumentsAsync(FilterDto filterDto, CancellationToken cancellationToken)
		{
			RenrilioLogger.Trace<DocumentsCatalogService>(nameof(FilterDocumentsAsync));

			string resourceUrl = RestResources.Documents.Catalog.Get(filterDto.Paginate.Page, filterDto.Paginate.PageSize);
			var content = new StringContent(JsonConvert.SerializeObject(filterDto), Encoding.UTF8, "application/json");

			var httpHeaders = RequestHeadersConstants.DeviceIdRequestHeader;

			return await (await RestClient.SendAsync(HttpMethod.Post, resourceUrl, httpHeaders, content, cancellationToken))
				.ReturnResultAsync<PaginatedDataDto<DocumentItemDto>, ErrorDto>();
		}

		public async Task<DocumentItemDto> SearchDocumentAsync(SearchDocumentQueryDto searchDocumentQueryDto, CancellationToken cancellationToken)
		{
			RenrilioLogger.Trace<DocumentsCatalogService>(nameof(SearchDocumentAsync));

			string resourceUrl = RestResources.Documents.Catalog.Search;
			var content = new StringContent(JsonConvert.SerializeObject(searchDocumentQueryDto), Encoding.UTF8, "application/json");

			return await (await RestClient.SendAsync(HttpMethod.Post, resourceUrl, content, cancellationToken))
				.ReturnResultAsync<DocumentItemDto, ErrorDto>();
		}

		public async Task<IEnumerable<ServicesSalesDocumentDto>> GetServiceSaleDocumentsAsync(string phone, long? agentId, CancellationToken cancellationToken)
		{
			RenrilioLogger.Trace<DocumentsCatalogService>(nameof(GetServiceSaleDocumentsAsync));

			var resourceUrl = string.Empty;
			var httpHeaders = RequestHeadersConstants.DeviceIdRequestHeader;

			if (phone.NotNullNorEmpty())
			{
				resourceUrl = RestResources.Documents.Catalog.DeliveryDocuments.DocumentsFromPhone(phone);
			}

			if(agentId.HasValue)
			{
				resourceUrl = RestResources.Documents.Catalog.DeliveryDocuments.DocumentsFromAgentId(agentId.Value);
			}

			return await (await RestClient.SendAsync(HttpMethod.Get, resourceUrl, httpHeaders, cancellationToken: cancellationToken))
				.ReturnResultAsync<IEnumerable<ServicesSalesDocumentDto>, ErrorDto>();
		}
	}
}
