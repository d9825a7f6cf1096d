/*
 * Shape of the authorization reply as read by Newtonsoft.Json, mapping camelCase JSON keys onto
 * properties. In this code LoginManager reads only AccessToken and TokenType and passes both to
 * the token manager.
 */
using System;
using Newtonsoft.Json;

namespace RENRILIO.Authorization.Dto;


public class AuthorizationResponseDto
{
    [JsonProperty("id")]
    public int Id { get; set; }
    
    [JsonProperty("endpoint")]
    public string Endpoint { get; set; }
         
    [JsonProperty("accessToken")]
    public string AccessToken { get; set; }
         
    [JsonProperty("refreshToken")]
    public string RefreshToken { get; set; }
         
    [JsonProperty("tokenType")]
    public string TokenType { get; set; }
         
    [JsonProperty("expiresIn")]
    public int ExpiresIn { get; set; }
         
    [JsonProperty("vendor")]
    public int Vendor { get; set; }
         
    [JsonProperty("description")]
    public string Description { get; set; }
         
    [JsonProperty("dateOfUpdate")]
    public DateTimeOffset DateOfUpdate { get; set; }
}
