/*
 * Turns a catalog filter entity into the filter request DTO. It copies the type, state, author,
 * date and amount criteria, maps the sort through the SortEntity overload, and attaches the page
 * and limit as a PaginateDto.
 */
using System.Linq;
using Assistant.Data.Dtos.Documents;
using Assistant.Data.Dtos.Documents.Catalog;
using Assistant.Data.Entities.Documents.Catalog;

namespace Assistant.Mappers.Catalog;

public static class FilterMapper
{
    /// <summary>
    /// Page and limit go into PaginateDto unchanged, with no offset applied.
    /// </summary>
    public static FilterDto Map(this FilterEntity filterEntity, int page, int limit)
    {
        var pagination = new PaginateDto(page, limit);
        return new FilterDto(filterEntity.Types,
                             filterEntity.States,
                             filterEntity.AuthorType,
                             filterEntity.DateFrom,
                             filterEntity.DateTo,
                             filterEntity.AmountFrom,
                             filterEntity.AmountTo,
                             filterEntity.Sort.Map(),
                             pagination);
    }

    public static SortDto Map(this SortEntity sortEntity)
    {
        return new SortDto(sortEntity.Field,
                           sortEntity.Order);
    }
}
