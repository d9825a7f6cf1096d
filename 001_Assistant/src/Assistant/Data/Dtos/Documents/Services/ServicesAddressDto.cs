/*
 * Holds an address as JSON, from settlement and street ids and names down to building, corps,
 * entrance, intercom code, coordinates and travel notes, all as strings.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents.Services;

public class ServicesAddressDto
{
    [JsonProperty("SettlementID")]
    public string SettlementID { set; get; }

    [JsonProperty("SettlementName")]
    public string SettlementName { set; get; }

    [JsonProperty("StreetId")]
    public string StreetId { set; get; }

    [JsonProperty("StreetName")]
    public string StreetName { set; get; }

    /// <summary>
    /// HouseNumber reads the "Building" key and Code below reads "IntercomCode", so trace these
    /// values by key, not by property name.
    /// </summary>
    [JsonProperty("Building")]
    public string HouseNumber { set; get; }

    [JsonProperty("Corps")]
    public string Corps { set; get; }

    [JsonProperty("Entrance")]
    public string Entrance { set; get; }

    [JsonProperty("IntercomCode")]
    public string Code { set; get; }

    [JsonProperty("Latitude")]
    public string Latitude { set; get; }

    [JsonProperty("Longitude")]
    public string Longitude { set; get; }

    [JsonProperty("FeaturesOfTravel")]
    public string FeaturesOfTravel { get; set; }
}
