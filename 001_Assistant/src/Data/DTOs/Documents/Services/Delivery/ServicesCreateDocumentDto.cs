/*
 * Plain carrier of ServiceLineId, DocId, DocName, Amount, AmountNds and WeightGross. With no
 * JsonProperty attributes, its JSON names follow the serializer's settings.
 */
namespace Assistant.Data.Dtos.Documents.Services.Delivery;

public class ServicesCreateDocumentDto
{
    public long ServiceLineId { get; set; }
    public long DocId { get; set; }
    public string DocName { get; set; }
    public decimal Amount { get; set; }
    public decimal AmountNds { get; set; }
    public decimal WeightGross { get; set; }
}
