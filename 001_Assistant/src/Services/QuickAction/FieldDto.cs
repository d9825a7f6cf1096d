/*
 * Pairs a field name with a value of any JSON type. Newtonsoft fills the object property with a
 * string, number, bool or JToken.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents.Services.QuickAction;

public class FieldDto
{
    [JsonProperty("name")]
    public string Name { get; set; }

    [JsonProperty("value")]
    public object Value { get; set; }
}
