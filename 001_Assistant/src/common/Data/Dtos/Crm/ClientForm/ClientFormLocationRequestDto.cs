/*
 * Body carrying a location string; the property is get-only, so the constructor sets it once.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Crm.ClientForm
{
    public class ClientFormLocationRequestDto
    {
        public ClientFormLocationRequestDto(string location)
        {
            Location = location;
        }

        [JsonProperty("location")]
        public string Location { get; }
    }
}
