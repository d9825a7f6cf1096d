/*
 * Declares a cancellable, paginated agent search taking page, limit and a search string.
 */
using System.Threading;
using System.Threading.Tasks;
using Assistant.Data.Dtos.Documents;
using RENRILIO.Data.Dtos.Paging;

namespace Assistant.Services;

public interface IAgentsService
{
    Task<PaginatedDataDto<AgentDto>> SearchAgents(
        int page,
        int limit,
        string searchString,
        CancellationToken cancellationToken);
}
