/*
 * Per-good delivery price line, identified by goodId, articul, goodName and barcode. Cost,
 * discount and toPay are nullable doubles that stay null when their keys are absent.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents.Services.Delivery;

public class DeliveryCostDto
{
    [JsonProperty("goodId")] public long GoodId { get; set; }
    [JsonProperty("articul")] public string Articul { get; set; }
    [JsonProperty("goodName")] public string GoodName { get; set; }
    [JsonProperty("barcode")] public string Barcode { get; set; }
    [JsonProperty("cost")] public double? Cost { get; set; }
    [JsonProperty("discount")] public double? Discount { get; set; }
    [JsonProperty("toPay")] public double? ToPay { get; set; }
}
