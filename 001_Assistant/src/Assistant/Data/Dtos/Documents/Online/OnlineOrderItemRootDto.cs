/*
 * Wraps one online order under "data" together with its list of quick actions.
 */
using Assistant.Data.Enums.OnlineOrders;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Assistant.Data.Dtos.Documents.Online;

public class OnlineOrderItemRootDto
{
    [JsonProperty("data")]
    public OnlineOrderItemDto Data { get; set; }

    [JsonProperty("quickActions")]
    public List<OnlineOrderRequestQuickActions> QuickActions { get; set; }
}
