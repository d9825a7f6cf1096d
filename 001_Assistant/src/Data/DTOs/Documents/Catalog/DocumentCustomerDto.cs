/*
 * Customer on a catalog document: phone and full name as plain strings.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents.Catalog {
    public class DocumentCustomerDto {
        [JsonProperty("phone")]
        public string Phone { get; set; }
        [JsonProperty("fullName")]
        public string FullName { get; set; }
    }
}
