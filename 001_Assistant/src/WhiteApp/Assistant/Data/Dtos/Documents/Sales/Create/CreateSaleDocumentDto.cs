/*
 * Sale create payload adding a customer phone and name to the inherited items.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents.Sales.Create;

public class CreateSaleDocumentDto : CreateDocumentBaseDto
{
    [JsonProperty("customerPhone")]
    public string CustomerPhone { get; set; }

    [JsonProperty("customerName")]
    public string CustomerName { get; set; }
}
