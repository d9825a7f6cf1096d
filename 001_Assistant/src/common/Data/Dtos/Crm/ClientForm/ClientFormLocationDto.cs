/*
 * One client form location: a numeric id and a display label.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Crm.ClientForm
{
    public class ClientFormLocationDto
    {
        [JsonProperty("id")]
        public long Id { get; set; }

        [JsonProperty("label")]
        public string Label { get; set; }
    }
}
