/*
 * Carries an agent record read from JSON by Newtonsoft.Json, each property bound to the camelCase
 * key in its attribute; Phones holds the agent's phone numbers as an array.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents
{
    public class AgentDto
    {
        [JsonProperty("id")]
        public long Id { get; set; }

        [JsonProperty("potamusAgentId")]
        public long PotamusAgentId { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("edrpou")]
        public string Edrpou { get; set; }

        [JsonProperty("inn")]
        public string Inn { get; set; }

        [JsonProperty("phones")]
        public string[] Phones { get; set; }
    }
}
