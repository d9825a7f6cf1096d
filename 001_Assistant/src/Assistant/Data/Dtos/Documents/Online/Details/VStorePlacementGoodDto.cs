/*
 * One good to place from a sender store: the good id, the store sender id and a double quantity.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents.Online.Details {
    public class VStorePlacementGoodDto {
        [JsonProperty("goodId")]
        public long GoodId { get; set; }
        [JsonProperty("storeSenderId")]
        public long StoreSenderId { get; set; }
        [JsonProperty("quantity")]
        public double Quantity { get; set; }
    }
}
