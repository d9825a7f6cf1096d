/*
 * Abstract base that gives every create and update payload the same "items" list.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Assistant.Data.Dtos.Documents.Sales.Create;

public abstract class CreateDocumentBaseDto
{
    /// <summary>
    /// Subclasses such as CreateInvoiceDto, CreateSaleDocumentDto and the update types all inherit
    /// this "items" list.
    /// </summary>
    [JsonProperty("items")]
    public IList<SaleItemBaseDto> Items { get; set; }
}
