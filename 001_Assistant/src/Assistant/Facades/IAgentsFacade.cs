/*
 * Agents list filtered by a plain search string.
 */
using Assistant.Data.Entities.Documents.Sales;
using Assistant.Facades.Filtering;

namespace Assistant.Facades
{
    public interface IAgentsFacade : IFilterableItemsFacade<AgentEntity, string>
    {
    }
}
