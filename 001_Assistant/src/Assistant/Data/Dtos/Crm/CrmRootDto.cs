/*
 * Generic response envelope: a status, a list of messages and a Data payload. Each subclass fixes
 * the payload type, for example ClientFormDto with ClientFormDataDto.
 */
using System.Collections.Generic;
using RENRILIO.Data.Dtos;
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Crm {
    public class CrmRootDto<TDataDto> : IErrorDto {
        [JsonProperty("status")]
        public string Status { get; set; }
        [JsonProperty("message")]
        public List<string> Message { get; set; }
        [JsonProperty("data")]
        public TDataDto Data { get; set; }
    }
}
