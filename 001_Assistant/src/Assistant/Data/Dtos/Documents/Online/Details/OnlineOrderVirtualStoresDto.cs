/*
 * Virtual store entry with an id, a name and a double Rest, read from the keys ID, Name and Rest
 * as spelled.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents.Online.Details {
    public class VirtualStoreDto {
        [JsonProperty("ID")]
        public long Id { get; set; }
        [JsonProperty("Name")]
        public string Name { get; set; }
        [JsonProperty("Rest")]
        public double Rest { get; set; }
    }
}
