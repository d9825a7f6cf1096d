/*
 * Filter item extended with IsSearch and ValuesUri. These have no JsonProperty names, so they map
 * under their C# property names.
 */
using Assistant.Converters.Json;
using Assistant.Data.Dtos.Documents.Catalog;
using Assistant.Data.Enums.OnlineOrders;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Assistant.Data.Dtos.Documents.Online.Filtering {
    public class ExternalFilterItemDto : FilterItemDto {
        public bool IsSearch { get; set; }
        public string ValuesUri { get; set; }
    }
}
