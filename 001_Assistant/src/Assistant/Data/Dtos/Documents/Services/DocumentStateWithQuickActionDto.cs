/*
 * Wraps a response whose "data" key holds a DocumentStateDto and whose "quickActions" key lists
 * the actions sent with it.
 */
using System.Collections.Generic;
using Assistant.Data.Dtos.Documents.Services.QuickAction;
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents.Services;

public class DocumentStateWithQuickActionDto
{
    [JsonProperty("data")]
    public DocumentStateDto DocumentState { get; set; }

    [JsonProperty("quickActions")]
    public List<QuickActionDto> QuickActions { get; set; }
}
