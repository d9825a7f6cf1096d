/*
 * Login credentials that Newtonsoft.Json serializes as a JSON body with the keys login and
 * password.
 */
using Newtonsoft.Json;

namespace RENRILIO.Authorization.Dto;

public class AuthorizationRequestDto
{
    public AuthorizationRequestDto(string login, string password)
    {
        Login = login;
        Password = password;
    }
    
    [JsonProperty("login")]
    public string Login { get; set; }
    
    [JsonProperty("password")]
    public string Password { get; set; }
}
