/*
 * Extends DeliveryCostDto with the service line id, read from the "LineID" key as a string.
 */
using Assistant.Data.Dtos.Documents.Services.Delivery;
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents.Services;

public class CostOfServiceItemDto : DeliveryCostDto
{
    [JsonProperty("LineID")]
    public string LineId { get; set; }
}
