/*
 * Pairs an online order category with an int count, under keys "category" and "count".
 */
using Assistant.Data.Enums.OnlineDocuments;
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents.Online;

public class OnlineOrderCategoryItemDto
{
    [JsonProperty("category")]
    public OnlineOrderCategory Category { get; set; }

    [JsonProperty("count")]
    public int Count { get; set; }
}
