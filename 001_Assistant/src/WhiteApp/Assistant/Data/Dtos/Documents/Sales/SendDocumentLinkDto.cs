/*
 * Pairs a document id with a phone number to send its link to.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents.Sales
{
    public class SendDocumentLinkDto
    {
        [JsonProperty("documentId")]
        public long DocumentId { get; set; }

        [JsonProperty("phone")]
        public string Phone { get; set; }
    }
}
