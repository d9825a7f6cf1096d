/*
 * Bundles a document's paid and shipped states, its IsRolled, IsDeleted and IsVpl flags, and a
 * composite status, as nested in the document JSON.
 */
using Assistant.Data.Enums.Catalog;
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents
{
    public class DocumentStateDto
    {
        [JsonProperty("paid")] public DocumentPaidState Paid { get; set; }

        [JsonProperty("shipped")] public DocumentShippedState Shipped { get; set; }

        [JsonProperty("isRolled")] public bool IsRolled { get; set; }

        [JsonProperty("isDeleted")] public bool IsDeleted { get; set; }

        [JsonProperty("isVpl")] public bool IsVpl { get; set; }

        [JsonProperty("compositeStatus")] public DocumentCompositeState CompositeStatus { get; set; }
    }
}
