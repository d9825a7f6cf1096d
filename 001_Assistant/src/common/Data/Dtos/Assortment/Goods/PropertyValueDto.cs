/*
 * A single characteristic value with optional hint and url text, the leaf under GroupPropertyDto.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Assortment.Goods
{
    public class PropertyValueDto
    {
        [JsonProperty("value")]
        public string Value { get; set; }

        [JsonProperty("hint")]
        public string Hint { get; set; }

        [JsonProperty("url")]
        public string Url { get; set; }
    }
}
