/*
 * Envelope that sends a new price label under "document".
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents.PriceLabels;

public class PriceLabelToCreateDocumentDto
{
    [JsonProperty("document")]
    public PriceLabelToCreateDto Document {  get; set; }
}
