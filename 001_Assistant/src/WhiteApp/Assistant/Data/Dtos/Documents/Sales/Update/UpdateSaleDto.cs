/*
 * Sale update payload: sale create fields plus the sale id.
 */
using Assistant.Data.Dtos.Documents.Sales.Create;
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents.Sales.Update;

public class UpdateSaleDto : CreateSaleDocumentDto
{
    /// <summary>
    /// Serialized under "saleId" next to the inherited customer and items keys.
    /// </summary>
    [JsonProperty("saleId")]
    public long Id { get; set; }
}
