/*
 * Holds just a service document's id and its barcode, read from "barcode128". The full
 * ServicesDocumentDto derives from it.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents.Services;

/// <summary>
/// Отгрузочные документы короткие
/// </summary>
public class ServicesDocumentShortDto
{
    [JsonProperty("docId")]
    public long DocId { set; get; }

    [JsonProperty("barcode128")]
    public string DocBarcode { set; get; }
}
