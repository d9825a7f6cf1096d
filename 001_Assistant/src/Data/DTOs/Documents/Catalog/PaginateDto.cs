/*
 * Paging settings. The constructor takes the page first, so new PaginateDto(2, 50) means page 2
 * with a page size of 50.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents.Catalog {
    public class PaginateDto {
        public PaginateDto(int page, int pageSize) {
            PageSize = pageSize;
            Page = page;
        }

        [JsonProperty("pageSize")]
        public int PageSize { get; set; }
        [JsonProperty("page")]
        public int Page { get; set; }
    }
}
