/*
 * Pairs a document id with a DocumentStatusAction value as the JSON body for a status change.
 */
using Assistant.Data.Enums.Documents;
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents;

public class ChangeDocumentStatusDto
{
    [JsonProperty("documentId")]
    public long DocumentId { get; set; }

    [JsonProperty("action")]
    public DocumentStatusAction Action { get; set; }
}
