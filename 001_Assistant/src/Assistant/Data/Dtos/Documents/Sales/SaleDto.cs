/*
 * Carries a sale document on top of BaseDocumentDto: its lines as SaleItemDto, optional agent,
 * price-type and card ids with their names, a check code and a nested customer. Every id here is
 * nullable, so an absent key stays null.
 */
using Assistant.Data.Dtos.Documents.Catalog;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Assistant.Data.Dtos.Documents.Sales;

public class SaleDto : BaseDocumentDto
{
    [JsonProperty("items")]
    public IList<SaleItemDto> Items { get; set; }

    [JsonProperty("agentId")]
    public long? AgentId { get; set; }

    [JsonProperty("agentName")]
    public string AgentName { get; set; }

    [JsonProperty("sellpriceTypeId")]
    public long? SellpriceTypeId { get; set; }

    [JsonProperty("retailInvoiceTypeId")]
    public long? RetailInvoiceTypeId { get; set; }

    [JsonProperty("cardId")]
    public long? CardId { get; set; }

    [JsonProperty("cardName")]
    public string CardName { get; set; }

    [JsonProperty("cardTypeId")]
    public long? CardTypeId { get; set; }

    /// <summary>
    /// Non-nullable, so a missing "cardPercent" reads as 0 even when CardId is null.
    /// </summary>
    [JsonProperty("cardPercent")]
    public decimal CardPercent { get; set; }

    [JsonProperty("checkCode")]
    public string CheckCode { get; set; }

    [JsonProperty("documentCustomer")]
    public DocumentCustomerDto DocumentCustomer { get; set; }
}
