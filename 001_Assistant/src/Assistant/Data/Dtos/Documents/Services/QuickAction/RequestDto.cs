/*
 * Holds the request for a quick action: the target URI and HTTP method as plain strings, plus the
 * named fields to send.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents.Services.QuickAction;

public class RequestDto
{
    [JsonProperty("uri")]
    public string Uri { get; set; }

    [JsonProperty("method")]
    public string Method { get; set; }

    [JsonProperty("fields")]
    public List<FieldDto> Fields { get; set; }
}
