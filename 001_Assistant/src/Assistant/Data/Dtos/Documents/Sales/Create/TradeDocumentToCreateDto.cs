/*
 * Generic envelope that places any create payload under the JSON key "document".
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents.Sales.Create;

/// <summary>
/// The class constraint keeps the payload a reference type, so CreateDocument can be null.
/// </summary>
public class TradeDocumentToCreateDto<TCreateDocumentDto> where TCreateDocumentDto : class
{
    [JsonProperty("document")]
    public TCreateDocumentDto CreateDocument { get; set; }
}
