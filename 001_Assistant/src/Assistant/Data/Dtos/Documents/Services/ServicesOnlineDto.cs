/*
 * Tracks an online order for a service document: state id and name, order number as a string, two
 * optional dates and a loaded flag.
 */
using System;
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents.Services;

public class ServicesOnlineDto
{
    [JsonProperty("stateId")]
    public long StateId { set; get; }

    [JsonProperty("stateName")]
    public string StateName { set; get; }

    [JsonProperty("orderNum")]
    public string OrderNumber { set; get; }

    /// <summary>
    /// Both dates are nullable, so null stands for a date the JSON did not supply.
    /// </summary>
    [JsonProperty("moveToOnlineStoreDate")]
    public DateTimeOffset? MoveToOnlineStoreDate { set; get; }

    [JsonProperty("deliveryToBuyerDate")]
    public DateTimeOffset? DeliveryToBuyerDate { set; get; }

    [JsonProperty("loadedToOnline")]
    public bool LoadedToOnline { set; get; }
}
