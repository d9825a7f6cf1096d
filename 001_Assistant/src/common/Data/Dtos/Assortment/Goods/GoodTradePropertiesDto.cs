/*
 * Trade settings of a good as sent by the server: the on-request flag, the NdsTypeId and a decimal
 * NdsValue.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Assortment.Goods;

public class GoodTradePropertiesDto
{
    [JsonProperty("isForRequest")]
    public bool IsForRequest { get; set; }
		
    [JsonProperty("ndsTypeId")]
    public long NdsTypeId { get; set; }
		
    [JsonProperty("ndsValue")]
    public decimal NdsValue { get; set; }
}
