/*
 * Converts leftover and reserve DTOs from the goods API into entity lists, passing each DTO's
 * fields to an entity constructor in order. Both list methods call ToList, so all mapping happens
 * once, when the method is called.
 */
using System.Collections.Generic;
using System.Linq;
using Assistant.Data.Dtos.Assortment.Goods;
using Assistant.Data.Dtos.Assortment.Goods.Product;
using Assistant.Data.Entities.Assortment.Goods;
using Assistant.Data.Entities.Assortment.Goods.Product;

namespace Assistant.Mappers
{
    public static class ProductLeftoverMapper
    {
        //TO MODEL IList<ProductLeftoverEntity>
        public static IList<ProductLeftoverEntity> Map(this IEnumerable<ProductLeftoverDto> dtos)
        {
            // Select(Map) binds to the private single-item overload below.
            return dtos
                .Select(Map)
                .ToList();
        }
        
        //TO MODEL ProductLeftoverEntity
        private static ProductLeftoverEntity Map(this ProductLeftoverDto productLeftoverDto)
        {
            return new ProductLeftoverEntity(productLeftoverDto.MarketId, productLeftoverDto.MarketName, 
                productLeftoverDto.Prefix, productLeftoverDto.Rest, productLeftoverDto.Distance, 
                productLeftoverDto.Reserve, productLeftoverDto.Defect, productLeftoverDto.Price);
        }

        //TO MODEL IList<ProductReservesEntity>
        public static IList<ProductReservesEntity> Map(this IList<ProductReservesDto> dtos)
        {
            // This overload takes IList rather than IEnumerable, so a plain sequence of reserve
            // DTOs does not bind to it.
            return dtos
                .Select(dto => new ProductReservesEntity(dto.Id, dto.DocId, dto.DocName, dto.Quantity, dto.Created))
                .ToList();
        }
    }
}
