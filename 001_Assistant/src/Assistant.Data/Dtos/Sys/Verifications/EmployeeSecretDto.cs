/*
 * Holds a secret hash, with the TOTP size and lifetime read from JSON as integers.
 */
using Assistant.Data.Dtos;
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Sys.Verifications;

public class EmployeeSecretDto
{
    [JsonProperty("secretHash")]
    public string SecretHash { get; set; }

    [JsonProperty("totpSize")]
    public int TotpSize { get; set; }

    [JsonProperty("totpLifetime")]
    public int TotpLifetime { get; set; }
}
