/*
 * Pairs a count with a price label type id that may be null.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents.PriceLabels;

public class PriceLabelTypeDto
{
    [JsonProperty("count")]
    public int Count { get; set; }

    [JsonProperty("priceLabelTypeId")]
    public long? PriceLabelTypeId { get; set; }
}
