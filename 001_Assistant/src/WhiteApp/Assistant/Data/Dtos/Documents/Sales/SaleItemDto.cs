/*
 * Sale line adding reserve, price, buy price and line total to BaseDocumentItemDto.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents.Sales;

public class SaleItemDto : BaseDocumentItemDto
{
    [JsonProperty("reserve")]
    public decimal Reserve { get; set; }

    [JsonProperty("price")]
    public decimal Price { get; set; }
    
    [JsonProperty ("buyPriceNdsDbl")] 
    public decimal BuyPriceNdsDbl { get; set; }

    /// <summary>
    /// Taken as sent; nothing here derives it from Price or quantity.
    /// </summary>
    [JsonProperty("lineTotal")]
    public decimal LineTotal { get; set; }
}
