/*
 * Extension that turns a paging DTO into a PaginatedDataEntity, copying the five metadata values
 * and mapping each item with the supplied function.
 */
using System;
using System.Linq;
using RENRILIO.Data.Dtos.Paging;
using RENRILIO.Data.Entities;
using RENRILIO.Extensions;

namespace RENRILIO.Data.Mappers
{
    public static class PaginatedDataMapper
    {
        public static PaginatedDataEntity<TEntity> ToPaginatedData<TDto, TEntity>(this PaginatedDataDto<TDto> paginatedDataDto, Func<TDto, TEntity> toEntitiesFunc)
        {
            var pageIndex = paginatedDataDto.PageIndex;
            var totalPages = paginatedDataDto.TotalPages;
            var totalCount = paginatedDataDto.TotalCount;
            var hasPreviousPage = paginatedDataDto.HasPreviousPage;
            var hasNextPage = paginatedDataDto.HasNextPage;

            // Select maps lazily, so toEntitiesFunc runs each time the result is enumerated, and
            // an empty source gives an empty sequence.
            var items = paginatedDataDto.Items.IsNotEmpty() ? paginatedDataDto.Items.Select(toEntitiesFunc) : Enumerable.Empty<TEntity>();

            var paginatedData = new PaginatedDataEntity<TEntity>(pageIndex, totalPages, totalCount, hasPreviousPage, hasNextPage, items);

            return paginatedData;
        }
    }
}
