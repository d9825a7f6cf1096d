/*
 * Turns agent DTOs into agent entities field by field, either one at a time or as a list.
 */
using System.Collections.Generic;
using System.Linq;
using Assistant.Data.Dtos.Documents;
using Assistant.Data.Entities.Documents.Sales;

namespace Assistant.Mappers
{
    public static class AgentsMapper
    {
        public static IList<AgentEntity> Map(this IEnumerable<AgentDto> agentsDto)
        {
            // Builds a new list eagerly, one entity per DTO in input order; an empty input gives
            // an empty list.
            return agentsDto.Select(Map).ToList();
        }
        
        public static AgentEntity Map(this AgentDto agentDto)
        {
            return new AgentEntity
            (
                agentDto.Id,
                agentDto.PotamusAgentId,
                agentDto.Title,
                agentDto.Edrpou,
                agentDto.Inn,
                agentDto.Phones
            );
        }
    }
}
