/*
 * One named group of displayable characteristics; GroupProperties stays null when its key is
 * missing from the JSON.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Assortment.Goods
{
    public class DisplayPropertyDto
    {
        [JsonProperty("group")]
        public string Group { get; set; }

        [JsonProperty("groupProperties")]
        public IEnumerable<GroupPropertyDto> GroupProperties { get; set; }
    }
}
