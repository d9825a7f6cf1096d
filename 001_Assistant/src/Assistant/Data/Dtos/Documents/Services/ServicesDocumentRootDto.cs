/*
 * Wraps a response with a ServicesDocumentDto under "data" and its quick actions under
 * "quickActions".
 */
using System.Collections.Generic;
using Assistant.Data.Dtos.Documents.Services.QuickAction;
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents.Services;

public class ServicesDocumentRootDto
{
    [JsonProperty("data")]
    public ServicesDocumentDto Document { get; set; }

    [JsonProperty("quickActions")]
    public List<QuickActionDto> QuickActions { get; set; }
}
