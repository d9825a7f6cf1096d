/*
 * Claims read from a JWT payload. Only client_id and auth_time have explicit JSON names; the
 * others rely on Newtonsoft's case-insensitive matching, so exp fills Exp. Times are longs because
 * JWT dates are seconds since the Unix epoch.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Auth
{
    public class JwtTokenPayloadDto
    {
        public long Nbf { get; set; }

        public long Exp { get; set; }
        
        public string Iss { get; set; }

        public string[] Aud { get; set; }
        
        [JsonProperty("client_id")]
        public string ClientId { get; set; }
        
        public string Sub { get; set; }

        [JsonProperty("auth_time")]
        public long AuthTime { get; set; }
        
        public string Idp { get; set; }
        
        public string Id { get; set; }
        
        public string Email { get; set; }
        
        public string Jti { get; set; }

        public long Iat { get; set; }

        public string[] Scope { get; set; }

        public string[] Amr { get; set; }
    }
}
