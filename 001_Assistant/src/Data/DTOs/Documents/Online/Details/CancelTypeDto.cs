/*
 * Cancel type entry: id, full name, short name, and the IsDeleted, IsForManual and IsForZpt flags,
 * all read from lower camel-case keys.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents.Online.Details {
    public class CancelTypeDto {
        [JsonProperty("id")]
        public long Id { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("shortName")]
        public string ShortName { get; set; }
        [JsonProperty("isDeleted")]
        public bool IsDeleted { get; set; }
        [JsonProperty("isForManual")]
        public bool IsForManual { get; set; }
        [JsonProperty("isForZpt")]
        public bool IsForZpt { get; set; }
    }
}
