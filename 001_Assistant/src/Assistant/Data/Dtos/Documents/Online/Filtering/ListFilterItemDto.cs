/*
 * Filter item offering a fixed array of FilterValueDto options of type T.
 */
namespace Assistant.Data.Dtos.Documents.Online.Filtering {
    public class ListFilterItemDto<T> : FilterItemDto {
        public FilterValueDto<T>[] Values { get; set; }
    }
}
