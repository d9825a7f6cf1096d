/*
 * Available filters, typed by their base class so every subclass fits, plus categories.
 */
namespace Assistant.Data.Dtos.Documents.Online.Filtering {
    public class OnlineOrderFiltersDto {
        public FilterItemDto[] Filters { get; set; }
        public CategoriesItemDto[] Categories { get; set; }
    }
}
