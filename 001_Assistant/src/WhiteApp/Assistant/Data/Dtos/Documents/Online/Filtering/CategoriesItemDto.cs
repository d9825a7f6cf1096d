/*
 * Groups pinned filters under an online order category; serialized without explicit keys.
 */
using Assistant.Data.Enums.OnlineDocuments;

namespace Assistant.Data.Dtos.Documents.Online.Filtering;

public class CategoriesItemDto
{
    public OnlineOrderCategory Category { get; set; }

    public PinnedFilterDto[] PinnedFilters { get; set; }
}
