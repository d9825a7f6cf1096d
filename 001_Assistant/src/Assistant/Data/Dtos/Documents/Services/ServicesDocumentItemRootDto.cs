/*
 * Wraps a response whose "data" key holds a catalog DocumentItemDto and whose "quickActions" key
 * lists actions sent with it.
 */
using System.Collections.Generic;
using Assistant.Data.Dtos.Documents.Catalog;
using Assistant.Data.Dtos.Documents.Services.QuickAction;
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents.Services;

public class ServicesDocumentItemRootDto
{
    [JsonProperty("data")]
    public DocumentItemDto Document { get; set; }

    [JsonProperty("quickActions")]
    public List<QuickActionDto> QuickActions { get; set; }
}
