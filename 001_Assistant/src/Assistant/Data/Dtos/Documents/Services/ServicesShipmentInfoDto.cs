/*
 * Holds shipment progress as three plain strings, transfer to warehouse, delivery to the buyer and
 * current status, with no parsing here.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents.Services;

public class ServicesShipmentInfoDto
{
    [JsonProperty("TransferToWarehouse")]
    public string TransferToWarehouse { set; get; }

    [JsonProperty("DeliveryToTheBuyer")]
    public string DeliveryToTheBuyer { set; get; }

    [JsonProperty("CurrentStatus")]
    public string CurrentStatus { set; get; }
}
