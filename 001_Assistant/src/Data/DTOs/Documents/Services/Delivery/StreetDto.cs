/*
 * Street lookup entry. Every field, including id and cityId, is a string, so identifiers are
 * compared as text rather than as numbers.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents.Services.Delivery;

public class StreetDto
{
    [JsonProperty("id")] public string Id { get; set; }
    [JsonProperty("prefix")] public string Prefix { get; set; }
    [JsonProperty("name")] public string Name { get; set; }
    [JsonProperty("district")] public string District { get; set; }
    [JsonProperty("cityId")] public string CityId { get; set; }
    [JsonProperty("fullName")] public string FullName { get; set; }
}
