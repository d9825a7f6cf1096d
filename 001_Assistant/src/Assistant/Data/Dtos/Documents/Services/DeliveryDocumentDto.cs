/*
 * Describes one document tied to a service line. It holds the document's ids and name, gross
 * weight, sums, paid flag and paid amount, plus a WdcStatus fill status, the document type and the
 * nested state.
 */
using Assistant.Data.Enums.Catalog;
using Assistant.Data.Enums.Services;
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents.Services;

public class DeliveryDocumentDto
{
    [JsonProperty("serviceLineId")]
    public long ServiceLineId { get; set; }

    [JsonProperty("docId")]
    public long DocId { set; get; }

    [JsonProperty("docName")]
    public string DocName { set; get; }

    /// <summary>
    /// Вес брутто
    /// </summary>
    [JsonProperty("weightGross")]
    public double WeightGross { get; set; }

    [JsonProperty("amount")]
    public decimal Amount { set; get; }

    [JsonProperty("amountNds")]
    public decimal AmountNds { set; get; }

    [JsonProperty("childInService")]
    public int ChildInService { get; set; }

    [JsonProperty("fillStatus")]
    public WdcStatus FillStatus { set; get; }
    
    [JsonProperty("isPaid")]
    public bool IsPaid { get; set; }
    
    [JsonProperty("paid")]
    public decimal Paid { get; set; }
    
    /// <summary>
    /// The JSON key is "docTypeId", but its value is read straight into the DocumentType enum, so
    /// the numbers sent must line up with that enum's values.
    /// </summary>
    [JsonProperty("docTypeId")]
    public DocumentType DocType { get; set; }

    [JsonProperty("documentState")]
    public DocumentStateDto DocumentState { get; set; }
}
