/*
 * Compact per-good summary: price and rest, the same trade fields as GoodTradePropertiesDto
 * (IsForRequest, NdsTypeId, NdsValue) and three flags that also appear on ProductDto. Unlike
 * ProductLeftoverDto, Price here is non-nullable, so a missing price deserializes as 0.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Assortment.Goods
{
    public class ProductReminderDto
    {
        [JsonProperty("goodId")]
        public long GoodId { get; set; }

        [JsonProperty("price")]
        public decimal Price { get; set; }

        [JsonProperty("rest")]
        public decimal Rest { get; set; }

        [JsonProperty("isForRequest")]
        public bool IsForRequest { get; set; }

        [JsonProperty("ndsTypeId")]
        public long NdsTypeId { get; set; }

        [JsonProperty("ndsValue")]
        public decimal NdsValue { get; set; }

        [JsonProperty("isERestoration")]
        public bool IsERestoration { get; set; }

        [JsonProperty("isImportVtm")]
        public bool IsImportVtm { get; set; }

        [JsonProperty("isEkd")]
        public bool IsEkd { get; set; }
    }
}
