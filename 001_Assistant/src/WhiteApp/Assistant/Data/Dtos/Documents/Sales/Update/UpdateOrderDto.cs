/*
 * Order update payload: sale create fields plus the order id.
 */
using Assistant.Data.Dtos.Documents.Sales.Create;
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents.Sales.Update;

/// <summary>
/// Derives from CreateSaleDocumentDto, so it carries no expected date, paid percent or store.
/// </summary>
public class UpdateOrderDto : CreateSaleDocumentDto
{
    [JsonProperty("orderId")]
    public long Id { get; set; }
}
