/*
 * One delivery window for a date. Date and times stay strings, while Newtonsoft parses timeStep as
 * a TimeSpan, e.g. "00:30:00" for thirty minutes.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents.Services.Delivery.Intervals;

public class DeliveryIntervalDto
{
    [JsonProperty("date")] public string Date { get; set; }
    [JsonProperty("deliveryTimeFrom")] public string DeliveryTimeFrom { get; set; }
    [JsonProperty("deliveryTimeTo")] public string DeliveryTimeTo { get; set; }
    [JsonProperty("timeStep")] public TimeSpan? TimeStep { get; set; }
}
