/*
 * Stock position of a product at one market: rest, reserve and defect quantities, a distribution
 * flag, a distance, market id and name, and an optional price.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Assortment.Goods
{
    public class ProductLeftoverDto
    {
        [JsonProperty("prefix")]
        public string Prefix { get; set; }

        [JsonProperty("rest")]
        public decimal Rest { get; set; }

        [JsonProperty("reserve")]
        public decimal Reserve { get; set; }

        [JsonProperty("defect")]
        public decimal Defect { get; set; }

        [JsonProperty("isDistribution")]
        public bool IsDistribution { get; set; }

        /// <summary>
        /// Distance is a double while the quantities are decimals; Price is nullable, so an absent
        /// price stays null rather than 0.
        /// </summary>
        [JsonProperty("distance")]
        public double Distance { get; set; }

        [JsonProperty("marketId")]
        public long MarketId { get; set; }

        [JsonProperty("marketName")]
        public string MarketName { get; set; }

        [JsonProperty("price")]
        public decimal? Price { get; set; }
    }
}
