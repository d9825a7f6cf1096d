/*
 * Request naming a client by phone and a manager by id; the constructor fills both, and the public
 * setters still allow later changes.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Crm.ClientForm
{
    public class ClientFormRequestDto
    {
        public ClientFormRequestDto(string clientPhone, long managerId)
        {
            ClientPhone = clientPhone;
            ManagerId = managerId;
        }

        [JsonProperty("clientPhone")]
        public string ClientPhone { get; set; }

        [JsonProperty("managerId")]
        public long ManagerId { get; set; }
    }
}
