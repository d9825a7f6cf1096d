/*
 * Holds a city with string id, name and region id, read from lower-case JSON keys.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents.Services.Delivery
{
    public class CityDto
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("regionId")]
        public string RegionId { get; set; }
    }
}
