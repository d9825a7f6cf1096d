/*
 * Wraps a single refresh token string under the JSON key refreshToken.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Auth;

public class RefreshTokenDto
{
    [JsonProperty("refreshToken")]
    public string RefreshToken { get; set; }
}
