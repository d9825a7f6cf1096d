/*
 * Company result wrapped in CrmRootDto. With no JsonProperty names, Newtonsoft matches JSON keys
 * to these property names without regard to case.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Crm.ClientForm {
    public class ClientFormCompanyDataDto {
        public long Id { get; set; }

        public string Name { get; set; }

        public long Edrpou { get; set; }
    }

    public class ClientFormCompanyDto : CrmRootDto<ClientFormCompanyDataDto> {
        public ClientFormCompanyDto() {
        }
    }
}
