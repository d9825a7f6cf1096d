/*
 * Query for one document carrying type, year, barcode and number. Number is a string here, unlike
 * the long DocumentItemDto.Number.
 */
using Assistant.Data.Enums;
using Assistant.Data.Enums.Catalog;
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents.Catalog.Search {
    public class SearchDocumentQueryDto {
        [JsonProperty("type")]
        public DocumentType Type { get; set; }
        [JsonProperty("year")]
        public int Year { get; set; }
        [JsonProperty("barcode")]
        public string Barcode { get; set; }
        [JsonProperty("number")]
        public string Number { get; set; }
    }
}
