/*
 * Order details response: the order under "data" plus a list of OnlineOrderRequestQuickActions
 * values. This envelope is separate from CrmRootDto.
 */
using System.Collections.Generic;
using Assistant.Data.Enums.OnlineOrders;
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents.Online.Details {
    public class OnlineOrderDetailsRootDto {
        [JsonProperty("data")]
        public OnlineOrderDetailsDto Data { get; set; }
        [JsonProperty("quickActions")]
        public IList<OnlineOrderRequestQuickActions> QuickActions { get; set; }
    }
}
