/*
 * Describes a sales document in the services JSON: id, name, type, status id, creation time, and
 * the sums paid and still to pay. It also holds department code, agent, dispatch data, gross
 * weight, a WdcStatus fill status and the nested state.
 */
using System;
using Assistant.Data.Enums.Catalog;
using Assistant.Data.Enums.Services;
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents.Services;

public class ServicesSalesDocumentDto
{
    [JsonProperty("id")]
    public long Id { get; set; }

    [JsonProperty("name")]
    public string Name { get; set; }

    [JsonProperty("docTypeId")]
    public DocumentType DocType { get; set; }

    [JsonProperty("statusId")]
    public long StatusId { get; set; }

    /// <summary>
    /// Created is a DateTime with no offset, unlike the DateTimeOffset dates in the other document
    /// types.
    /// </summary>
    [JsonProperty("created")]
    public DateTime Created { get; set; }

    [JsonProperty("amount")]
    public decimal Amount { get; set; }

    [JsonProperty("amountNds")]
    public decimal AmountNds { get; set; }

    [JsonProperty("paid")]
    public decimal Paid { get; set; }

    [JsonProperty("toPay")]
    public decimal ToPay { get; set; }

    [JsonProperty("depCode")]
    public string DepCode { get; set; }

    [JsonProperty("agentName")]
    public string AgentName { get; set; }

    /// <summary>
    /// Dispatched is a string and IsDispatched a separate flag, so each is read on its own and
    /// nothing here ties them together.
    /// </summary>
    [JsonProperty("dispatched")]
    public string Dispatched { get; set; }

    [JsonProperty("isDispatched")]
    public bool IsDispatched { get; set; }

    [JsonProperty("dispatchedDoc")]
    public string DispatchedDoc { get; set; }

    [JsonProperty("weightGross")]
    public decimal WeightGross { get; set; }

    [JsonProperty("fillStatus")]
    public WdcStatus FillStatus { set; get; }

    [JsonProperty("documentState")]
    public DocumentStateDto DocumentState { get; set; }
}
