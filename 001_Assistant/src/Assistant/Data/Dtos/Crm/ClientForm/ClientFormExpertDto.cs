/*
 * Expert linked to a client, read from the upper-case POTAMUS_ID and NAME keys.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Crm.ClientForm {
    public class ClientFormExpertDto {
        [JsonProperty("POTAMUS_ID")]
        public long PotamusId { get; set; }

        [JsonProperty("NAME")]
        public string Name { get; set; }
    }
}
