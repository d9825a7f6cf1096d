/*
 * Searches agents page by page with an optional search string; page defaults to 0, limit to 20.
 */
using System.Threading.Tasks;
using RENRILIO.Data.Entities;

namespace Assistant.Managers;

public interface IAgentsManager
{
    Task<PaginatedDataEntity<Data.Entities.Documents.Sales.AgentEntity>> SearchAgentsAsync(int page = 0, int limit = 20, string searchString = null);
}
