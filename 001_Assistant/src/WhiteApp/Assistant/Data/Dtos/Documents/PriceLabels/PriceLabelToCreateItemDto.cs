/*
 * One good to print and how many labels.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents.PriceLabels;

public class PriceLabelToCreateItemDto
{
    [JsonProperty("goodId")]
    public long GoodId { get; set; }

    [JsonProperty("count")]
    public int Count { get; set; }
}
