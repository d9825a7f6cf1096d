/*
 * Request body sending edrpou and managerId. Its sole constructor sets both, and Newtonsoft calls
 * it by parameter name when deserializing.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Crm.ClientForm {
    public class ClientFormCompanyRequestDto {
        public ClientFormCompanyRequestDto(long edrpou, long managerId) {
            Edrpou = edrpou;
            ManagerId = managerId;
        }

        [JsonProperty("edrpou")]
        public long Edrpou { get; set; }

        [JsonProperty("managerId")]
        public long ManagerId { get; set; }
    }
}
