/*
 * Searches agents on the server one page at a time. SearchAgents builds the URL from page, limit
 * and search text, sends a GET with the device-id header, and reads the body as a paged list of
 * AgentDto, with ErrorDto as the error type.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Assistant.Data.Dtos;
using Assistant.Data.Dtos.Documents;
using Assistant.Common;
using RENRILIO.Data.Dtos.Paging;
using RENRILIO.Extensions;
using RENRILIO.Reporting;
using RENRILIO.Rest;

namespace Assistant.Services
{
	public class AgentsService : RenrilioRestService, IAgentsService
	{
		public async Task<PaginatedDataDto<AgentDto>> SearchAgents(int page, int limit, string searchString, CancellationToken cancellationToken)
		{
			RenrilioLogger.Trace<AgentsService>(nameof(SearchAgents));

			Dictionary<string, string> httpHeaders = RequestHeadersConstants.DeviceIdRequestHeader;
			string resourceUrl = RestResources.Documents.Agents.Search(page, limit, searchString);

			// The outer await gets the HTTP response, and the inner await reads it.
			return await (await RestClient
				.SendAsync(HttpMethod.Get, resourceUrl, requestHeaders: httpHeaders, cancellationToken: cancellationToken))
				.ReturnResultAsync<PaginatedDataDto<AgentDto>, ErrorDto>();
		}
	}
}
