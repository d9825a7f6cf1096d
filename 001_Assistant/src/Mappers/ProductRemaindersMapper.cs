/*
 * Converts remainder DTOs into ProductRemaindersEntity values, copying the good id, price, rest,
 * request flag, NDS type and value and the remaining flags. The list overload maps each DTO
 * through the single-item Map and builds a list at call time.
 */
using System.Collections.Generic;
using System.Linq;
using Assistant.Data.Dtos.Assortment.Goods;
using Assistant.Data.Entities.Assortment.Goods;

namespace Assistant.Mappers
{
    public static class ProductRemaindersMapper
    {
        //TO MODEL IList<ProductRemaindersEntity>
        public static IList<ProductRemaindersEntity> Map(this IEnumerable<ProductReminderDto> dtos)
        {
            return dtos
                .Select(Map)
                .ToList();
        }

        //TO MODEL ProductRemaindersEntity
        public static ProductRemaindersEntity Map(this ProductReminderDto dto)
        {
            return new ProductRemaindersEntity(dto.GoodId, dto.Price, dto.Rest, dto.IsForRequest, dto.NdsTypeId, dto.NdsValue, dto.IsERestoration, dto.IsImportVtm, dto.IsEkd);
        }
    }
}
