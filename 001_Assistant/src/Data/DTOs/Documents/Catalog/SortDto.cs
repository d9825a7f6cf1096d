/*
 * Sort request naming a SortBy field and a SortOrder, both set through the sole constructor that
 * Newtonsoft also uses.
 */
using Assistant.Data.Enums.Catalog;
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents.Catalog {
    public class SortDto {
        public SortDto(SortBy field, SortOrder order) {
            Field = field;
            Order = order;
        }

        [JsonProperty("field")]
        public SortBy Field { get; set; }
        [JsonProperty("order")]
        public SortOrder Order { get; set; }
    }
}
