/*
 * Container for a product's display property groups, the entry point from OnlinePropertiesDto into
 * grouped characteristics.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Assortment.Goods
{
    public class PropertiesDto
    {
        [JsonProperty("displayProperties")]
        public IList<DisplayPropertyDto> DisplayProperties { get; set; }
    }
}
