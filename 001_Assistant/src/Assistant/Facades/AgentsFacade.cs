/*
 * Exposes agents as a filtered, paged, read-only list: each page request passes the filter, page
 * and limit straight to the agents manager's search. Inserting and removing items throw
 * NotSupportedException, so this facade can only load and display agents.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Assistant.Collections;
using Assistant.Data.Entities.Documents.Sales;
using Assistant.Facades.Filtering;
using Assistant.Managers;
using RENRILIO.Data.Entities;

namespace Assistant.Facades
{
    public class AgentsFacade : FilterablePaginatedItemsFacadeBase<AgentEntity, string>, IAgentsFacade
    {
        private readonly IAgentsManager _agentsManager;

        public override PaginatedExtendedObservableCollection<AgentEntity> Entities { get; } =
            new PaginatedExtendedObservableCollection<AgentEntity>();

        public AgentsFacade(IAgentsManager agentsManager)
        {
            _agentsManager = agentsManager;
            SubscribeToEvents();
        }

        public override void Insert(AgentEntity entity)
        {
            throw new NotSupportedException();
        }

        public override Task RemoveItemAsync(long id, CancellationToken cancellationToken, Action onItemRemoved)
        {
            throw new NotSupportedException();
        }

        protected override async Task<PaginatedDataEntity<AgentEntity>> GetPaginatedDataEntityAsync(string filter,
            int page = 0, int limit = 20)
        {
            // The manager takes page and limit before the filter, which is the reverse of this
            // method's parameter order. When callers omit them, the defaults request page 0 with
            // 20 items.
            return await _agentsManager.SearchAgentsAsync(page, limit, filter);
        }
    }
}
