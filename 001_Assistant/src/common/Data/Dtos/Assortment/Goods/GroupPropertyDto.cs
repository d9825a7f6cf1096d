/*
 * One property inside a display group, with id, name and a sequence of values; Sort is a string,
 * so any sorting on it compares text and "10" comes before "9".
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Assortment.Goods
{
    public class GroupPropertyDto
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("sort")]
        public string Sort { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("propertyValues")]
        public IEnumerable<PropertyValueDto> PropertyValues { get; set; }
    }
}
