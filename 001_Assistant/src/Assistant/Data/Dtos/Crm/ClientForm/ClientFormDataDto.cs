/*
 * Client form response payload, wrapped as Data by ClientFormDto through CrmRootDto. It holds the
 * add and edit flags, an optional form id, the fields with their current values and the client
 * record.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Crm.ClientForm {
    public class ClientFormDataDto {
        [JsonProperty("canAdd")]
        public bool CanAdd { get; set; }

        [JsonProperty("canEdit")]
        public bool CanEdit { get; set; }

        [JsonProperty("formId")]
        public long? FormId { get; set; }

        [JsonProperty("fields")]
        public List<ClientFormFieldDto> Fields { get; set; }

        [JsonProperty("client")]
        public ClientFormClientDto Client { get; set; }
    }

    public class ClientFormDto : CrmRootDto<ClientFormDataDto> {
        public ClientFormDto() {
        }
    }
}
