/*
 * Bundles a product with its trade and market properties; the product arrives under the JSON key
 * good, not product.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Assortment.Goods.Product;

public class ProductPropertiesDto
{
    [JsonProperty("good")]
    public ProductDto Product { get; set; }

    [JsonProperty("tradeProperties")]
    public GoodTradePropertiesDto TradeProperties { get; set; }
		
    [JsonProperty("marketProperties")]
    public MarketPropertiesDto MarketProperties { get; set; }
}
