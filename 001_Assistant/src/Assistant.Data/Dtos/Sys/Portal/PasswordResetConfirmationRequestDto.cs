/*
 * Carries the phone number, operation id and code as public fields, which Newtonsoft.Json
 * serializes like properties.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Sys.Portal;

public class PasswordResetConfirmationRequestDto
{
    [JsonProperty("phoneNumber")]
    public string PhoneNumber;

    [JsonProperty("operationId")]
    public string OperationId;

    [JsonProperty("code")]
    public string Code;
}
