/*
 * Generic envelope that places any update payload under the JSON key "document".
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents.Sales.Update;

public class TradeDocumentToUpdateDto<TUpdateDocumentDto> where TUpdateDocumentDto : class
{
    [JsonProperty("document")]
    public TUpdateDocumentDto UpdateDocument { get; set; }
}
