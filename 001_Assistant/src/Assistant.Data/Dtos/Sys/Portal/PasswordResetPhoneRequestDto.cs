/*
 * Wraps one phone number under the "phoneNumber" JSON key.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Sys.Portal;

public class PasswordResetPhoneRequestDto
{
    [JsonProperty("phoneNumber")]
    public string PhoneNumber { get; set; }
}
