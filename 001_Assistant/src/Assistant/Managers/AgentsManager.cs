/*
 * Searches sales agents one page at a time. Callers count pages from 0, which is the default,
 * while the agents service receives page + 1: page 0 is sent as 1 and page 2 as 3. The search runs
 * under the connectivity service's internet-connection cancellation token, and AgentsMapper.Map
 * turns the returned DTO page into a paginated entity.
 */
using System.Threading.Tasks;
using Assistant.Mappers;
using Assistant.Services;
using RENRILIO.Data.Entities;
using RENRILIO.Data.Mappers;
using RENRILIO.Platform;
using RENRILIO.Reporting;

namespace Assistant.Managers;

public class AgentsManager : IAgentsManager
{
    private readonly IAgentsService _agentsService;
    private readonly IConnectivityService _connectivityService;

    public AgentsManager(IAgentsService agentsService, IConnectivityService connectivityService)
    {
        _agentsService = agentsService;
        _connectivityService = connectivityService;
    }

    public async Task<PaginatedDataEntity<Data.Entities.Documents.Sales.AgentEntity>> SearchAgentsAsync(int page = 0,
        int limit = 20,
        string searchString = null)
    {
        RenrilioLogger.Trace<AgentsManager>(nameof(SearchAgentsAsync));

        var pageNumber = page + 1;

        var dtos = await _agentsService.SearchAgents(pageNumber,
            limit,
            searchString,
            _connectivityService.InternetConnectionCancellationToken);

        return dtos.ToPaginatedData(AgentsMapper.Map);
    }
}
