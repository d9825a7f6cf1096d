/*
 * Create payload for an invoice: the inherited items plus one organisation id.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents.Sales.Create;

public class CreateInvoiceDto : CreateDocumentBaseDto
{
    /// <summary>
    /// OrganisationId is written under the key "agentId".
    /// </summary>
    [JsonProperty("agentId")]
    public long OrganisationId { get; set; }
}
