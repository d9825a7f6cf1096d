/*
 * Online order query made of filter key-value pairs, a custom sort and paging, all fixed at
 * construction.
 */
using System.Collections.Generic;
using Assistant.Data.Dtos.Documents.Catalog;
using Assistant.Data.Dtos.Documents.Online.Sorting;

namespace Assistant.Data.Dtos.Documents.Online.Filtering {
    public class OnlineOrderFilterDto {
        public OnlineOrderFilterDto(IList<FilterPropertyDto> filterProperties, CustomSortDto sort, PaginateDto paginate) {
            FilterProperties = filterProperties;
            Sort = sort;
            Paginate = paginate;
        }

        /// <summary>
        /// Get-only with no JsonProperty name, so it serializes as FilterProperties. The list
        /// itself can still be changed after construction.
        /// </summary>
        public IList<FilterPropertyDto> FilterProperties { get; }
        public CustomSortDto Sort { get;  }
        public PaginateDto Paginate { get; }
    }
}
