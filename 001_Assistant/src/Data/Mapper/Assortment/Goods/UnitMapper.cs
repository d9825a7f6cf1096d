/*
 * Turns a product DTO into a unit entity built from its pack data, and turns that entity into a
 * product unit database row, so the two extension methods run in sequence from DTO to row.
 */
using Assistant.Data.Dtos.Assortment.Goods.Product;
using Assistant.Data.Domain;
using System;
using Assistant.Data.Entities.Assortment.Goods;
using Assistant.Data.Enums;

namespace Assistant.Mappers
{
    public static class UnitMapper
    {
        public static UnitEntity MapToUnitEntity(this ProductDto dto)
        {
            if (dto == null)
            {
                // A null DTO gives a placeholder unit with id 0, name "_", not integer, no flag
                // and zero factor and quantity.
                return new UnitEntity(0, "_", false, GoodFlag.None, 0m, 0m);
            }

            return new UnitEntity(
                id: dto.Pack.Id,
                name: dto.Pack.Name,
                isInteger: dto.Pack.IsInteger,
                goodFlag: dto.PackType,
                packFactor: dto.PackFactor,
                packQuantity: dto.PackQuantity
            );
        }

        public static ProductUnit MapToDbModel(this UnitEntity unitEntity)
        {
            return new ProductUnit
            {
                Id = Guid.NewGuid(),
                UnitId = unitEntity.Id,
                Name = unitEntity.Name,
                IsInteger = unitEntity.IsInteger,
                GoodFlag = unitEntity.GoodFlag,
                PackQuantity = unitEntity.PackQuantity,
                PackFactor = unitEntity.PackFactor
            };
        }
    }
}
