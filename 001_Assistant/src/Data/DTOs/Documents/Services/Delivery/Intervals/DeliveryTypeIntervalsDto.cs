/*
 * Groups the delivery windows for one delivery type; the array is null, not empty, when its key is
 * absent.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents.Services.Delivery.Intervals;

public class DeliveryTypeIntervalsDto
{
    [JsonProperty("deliveryTypeId")] public long DeliveryTypeId { get; set; }
    [JsonProperty("deliveryIntervals")] public DeliveryIntervalDto[] DeliveryIntervals { get; set; }
}
