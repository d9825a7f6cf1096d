/*
 * Maps a market record from JSON, with each property bound to the camelCase key in its attribute.
 * CompanyId links the market to its company by id.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Organization.Structure;

public class MarketDto
{
    [JsonProperty("id")]
    public long Id { get; set; }

    [JsonProperty("companyId")]
    public long CompanyId { get; set; }

    [JsonProperty("code")]
    public string Code { get; set; }

    /// <summary>
    /// Latitude, longitude and distance are nullable, so a missing or null JSON value leaves them
    /// null rather than 0. Callers must check HasValue before doing any arithmetic with them.
    /// </summary>
    [JsonProperty("latitude")]
    public double? Latitude { get; set; }

    [JsonProperty("longitude")]
    public double? Longitude { get; set; }

    [JsonProperty("distanceToUserLocation")]
    public double? DistanceToUserLocation { get; set; }

    [JsonProperty("name")]
    public string Name { get; set; }

    [JsonProperty("fullName")]
    public string FullName { get; set; }

    [JsonProperty("address")]
    public string Address { get; set; }

    [JsonProperty("prefix")]
    public string Prefix { get; set; }

    [JsonProperty("isDeleted")]
    public bool IsDeleted { get; set; }

    [JsonProperty("isActive")]
    public bool IsActive { get; set; }

    [JsonProperty("isDistribution")]
    public bool IsDistribution { get; set; }
}
