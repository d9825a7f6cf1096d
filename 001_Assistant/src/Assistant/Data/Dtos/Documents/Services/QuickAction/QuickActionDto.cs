/*
 * Describes one quick action by string id, whether it can be executed, and the request to send for
 * it.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents.Services.QuickAction;

public class QuickActionDto
{
    [JsonProperty("id")]
    public string Id { get; set; }

    [JsonProperty("canExecute")]
    public bool CanExecute { get; set; }

    [JsonProperty("request")]
    public RequestDto Request { get; set; }
}
