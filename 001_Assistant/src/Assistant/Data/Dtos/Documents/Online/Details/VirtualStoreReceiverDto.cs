/*
 * Receiving virtual store as an id and a name, under lower-case keys unlike VirtualStoreDto.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents.Online.Details {
    public class VirtualStoreReceiverDto {
        [JsonProperty("id")]
        public long Id { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
    }
}
