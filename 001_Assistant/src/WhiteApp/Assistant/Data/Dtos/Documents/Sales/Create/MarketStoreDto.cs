/*
 * Store description with its company, address, main and linked market prefixes and ids, store type
 * and a WMS flag.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents.Sales.Create;

public class MarketStoreDto
{
    [JsonProperty("id")]
    public long Id { get; set; }

    /// <summary>
    /// Code is numeric, separate from Id.
    /// </summary>
    [JsonProperty("code")]
    public long Code { get; set; }

    [JsonProperty("companyName")]
    public string CompanyName { get; set; }

    [JsonProperty("name")]
    public string Name { get; set; }

    [JsonProperty("address")]
    public string Address { get; set; }

    [JsonProperty("mainMarketPrefix")]
    public string MainMarketPrefix { get; set; }

    [JsonProperty("linkedMarketPrefix")]
    public string LinkedMarketPrefix { get; set; }

    [JsonProperty("storeTypeId")]
    public long StoreTypeId { get; set; }

    [JsonProperty("marketId")]
    public long MarketId { get; set; }

    /// <summary>
    /// Non-nullable, so a store without a linked market reads as 0 rather than null.
    /// </summary>
    [JsonProperty("linkedMarketId")]
    public long LinkedMarketId { get; set; }

    [JsonProperty("hasWms")]
    public bool HasWms { get; set; }
}
