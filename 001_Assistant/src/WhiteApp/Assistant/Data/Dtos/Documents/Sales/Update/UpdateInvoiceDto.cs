/*
 * Invoice update payload: CreateInvoiceDto fields plus the invoice id.
 */
using Assistant.Data.Dtos.Documents.Sales.Create;
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents.Sales.Update;

public class UpdateInvoiceDto : CreateInvoiceDto
{
    /// <summary>
    /// Serialized as "invoiceId" beside the inherited "agentId" and "items".
    /// </summary>
    [JsonProperty("invoiceId")]
    public long Id { get; set; }
}
