/*
 * Order create payload extending the sale payload with shipment date, paid percent and an optional
 * store.
 */
using Newtonsoft.Json;
using System;

namespace Assistant.Data.Dtos.Documents.Sales.Create;

public class CreateOrderDocumentDto : CreateSaleDocumentDto
{
    /// <summary>
    /// Written under "expected"; being non-nullable it is always sent, as MinValue if never set.
    /// </summary>
    [JsonProperty("expected")]
    public DateTimeOffset ShipmentDate { get; set; }

    /// <summary>
    /// Int under "paidPercent", so fractional percents cannot be expressed.
    /// </summary>
    [JsonProperty("paidPercent")]
    public int FirstPaymentPart { get; set; }

    [JsonProperty("storeId")]
    public long? StoreId { get; set; }
}
