/*
 * Body of a price label create request: a required type id and the goods to print.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Assistant.Data.Dtos.Documents.PriceLabels;

public class PriceLabelToCreateDto
{
    /// <summary>
    /// The key is "pricelabelTypeId", lower-case l, while PriceLabelTypeDto uses
    /// "priceLabelTypeId".
    /// </summary>
    [JsonProperty("pricelabelTypeId")]
    public long PriceLabelTypeId { get; set; }

    /// <summary>
    /// A request for two labels of good 5 is
    /// {"pricelabelTypeId":1,"items":[{"goodId":5,"count":2}]}.
    /// </summary>
    [JsonProperty("items")]
    public IList<PriceLabelToCreateItemDto> Items { get; set; }
}
