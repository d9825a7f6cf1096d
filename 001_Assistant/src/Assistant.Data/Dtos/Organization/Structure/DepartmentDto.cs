/*
 * Maps a department record from JSON. Each property is bound to the camelCase key in its
 * attribute. The boolean flags come straight from the payload and default to false when the key is
 * absent.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Organization.Structure;

public class DepartmentDto
{
    [JsonProperty("id")]
    public long Id { get; set; }

    [JsonProperty("code")]
    public string Code { get; set; }

    [JsonProperty("name")]
    public string Name { get; set; }

    [JsonProperty("fullName")]
    public string FullName { get; set; }

    [JsonProperty("isGood")]
    public bool IsGood { get; set; }

    [JsonProperty("isDeleted")]
    public bool IsDeleted { get; set; }

    [JsonProperty("hasMainOffice")]
    public bool HasMainOffice { get; set; }

    [JsonProperty("hasMarket")]
    public bool HasMarket { get; set; }
}
