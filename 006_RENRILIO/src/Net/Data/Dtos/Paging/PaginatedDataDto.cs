/*
 * One page of results as sent by the server, with paging metadata bound to camelCase JSON names
 * through Newtonsoft's JsonProperty. Values are taken as received, with no consistency checks
 * between them.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace RENRILIO.Data.Dtos.Paging
{
    public class PaginatedDataDto<T>
    {
        [JsonProperty("pageIndex")]
        public int PageIndex { get; set; }
        
        [JsonProperty("totalPages")]
        public int TotalPages { get; set; }
        
        [JsonProperty("pageSize")]
        public int PageSize { get; set; }
        
        [JsonProperty("totalCount")]
        public int TotalCount { get; set; }
        
        [JsonProperty("hasPreviousPage")]
        public bool HasPreviousPage { get; set; }
        
        [JsonProperty("hasNextPage")]
        public bool HasNextPage { get; set; }
        
        [JsonProperty("items")]
        public IEnumerable<T> Items { get; set; }
    }
}
