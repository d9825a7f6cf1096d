/*
 * Client form field definitions plus the conditions between them, delivered as the Data of the
 * shared CrmRootDto envelope through ClientFieldsDto.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Crm.ClientForm {
    public class ClientFieldsDataDto {
        [JsonProperty("fields")]
        public List<ClientFormEditFieldDto> Fields { get; set; }

        [JsonProperty("conditions")]
        public List<ClientFormFieldConditionDto> Conditions { get; set; }
    }

    public class ClientFieldsDto : CrmRootDto<ClientFieldsDataDto> {
        public ClientFieldsDto() {
        }
    }
}
