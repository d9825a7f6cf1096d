/*
 * Describes one line of a document in JSON. It combines the quantity and rest with prices, a line
 * total, discount fields, NDS data and the nested product object. It is abstract, so concrete item
 * types derive from it and add their own keys.
 */
using Assistant.Data.Dtos.Assortment.Goods.Product;
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents
{
    public abstract class BaseDocumentItemDto
    {
        [JsonProperty("id")] public long Id { set; get; }

        [JsonProperty("quantity")] public decimal Quantity { set; get; }

        [JsonProperty("rest")] public decimal Rest { set; get; }

        [JsonProperty("priceNds")] public decimal PriceNds { set; get; }

        [JsonProperty("lineTotalNds")] public decimal LineTotalNds { set; get; }

        #region Скидка

        /// <summary>
        /// Скидка %
        /// </summary>
        [JsonProperty("discount")] public decimal Discount { set; get; }

        /// <summary>
        /// Скидка сумма
        /// </summary>
        [JsonProperty("discountAmount")] public decimal DiscountAmount { set; get; }

        [JsonProperty("discountMax")] public decimal DiscountMax { set; get; }

        #endregion

        [JsonProperty("good")] public ProductDto Good { get; set; }

        /// <summary>
        /// The old price and its total are nullable, so null marks a line with no old price, while
        /// zero would be read as a real price.
        /// </summary>
        [JsonProperty("oldPriceNds")] public decimal? OldPriceNds { get; set; }

        [JsonProperty("totalOldPriceNds")] public decimal? TotalOldPriceNds { get; set; }

        [JsonProperty("ndsTypeId")] public long? NdsTypeId { set; get; }

        /// <summary>
        /// Величина НДС в %
        /// </summary>
        [JsonProperty("ndsValue")] public decimal NdsValue { set; get; }
    }
}
