/*
 * Mutable pair of sort field and direction, held by FilterEntity.Sort.
 */
using Assistant.Data.Enums.Catalog;

namespace Assistant.Data.Entities.Documents.Catalog
{
    public class SortEntity
    {
        public SortBy Field { get; set; }

        public SortOrder Order { get; set; }
    }
}
