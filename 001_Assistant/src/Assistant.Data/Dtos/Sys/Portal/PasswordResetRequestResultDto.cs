/*
 * Reads an id and an OperationId that is bound to the JSON key "opertionId".
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Sys.Portal;

public class PasswordResetRequestResultDto
{
    [JsonProperty("id")]
    public string Id { get; set; }
        
    [JsonProperty("opertionId")]
    public string OperationId { get; set; }
}
