/*
 * Converts price tag format data between API DTOs, stored records and editable entities, each
 * method copying fields into a new object. The list overloads project each element through the
 * single-item overloads. The default-format path runs both ways: a stored DefaultPriceTagFormat
 * becomes a PriceTagDefaultFormatEntity, that becomes an editable MutablePriceTagFormatEntity with
 * no Id, and an edited entity converts back for storage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assistant.Data.Domain;
using Assistant.Data.Dtos.Assortment.PriceLabels;
using Assistant.Data.Entities.Documents.PriceLabels;

namespace Assistant.Mappers
{
    public static class PriceTagFormatMapper
    {
        //TO DB PriceTagFormat List
        public static IList<PriceTagFormatEntity> Map(this IEnumerable<PriceLabelFormatDto> dtos)
        {
            return dtos
                .Select(Map)
                .ToList();
        }

        //TO MODEL MutablePriceTagFormat List
        public static IEnumerable<MutablePriceTagFormat> Map(this IEnumerable<MutablePriceTagFormatEntity> entities, long productId)
        {
            // This result is not materialized, so SelectedPriceTagFormatMapper.MapToDbModel runs
            // for each entity every time the sequence is enumerated, with the same productId for
            // all elements.
            return entities
                .Select(e => SelectedPriceTagFormatMapper.MapToDbModel(e, productId));
        }

        //TO DB PriceTagFormat
        public static PriceTagFormatEntity Map(this PriceLabelFormatDto dto)
        {
            return new PriceTagFormatEntity(dto.Id, dto.Name, dto.IsPreferred);
        }

        //TO MODEL MutablePriceTagFormatEntity List
        public static IList<MutablePriceTagFormatEntity> Map(this IEnumerable<PriceTagDefaultFormatEntity> priceTagDefaultFormatEntities)
        {
            // e.Map() uses the default productId of -1, so every entity in the list carries -1 as
            // its product.
            return priceTagDefaultFormatEntities
                .Select(e => e.Map())
                .ToList();
        }

        //TO MODEL MutablePriceTagFormatEntity
        public static MutablePriceTagFormatEntity Map(this PriceTagDefaultFormatEntity defaultFormatEntity, long productId = -1)
        {
            // Example: a default with FormatTypeId 3, Name "A4" and Quantity 2 gives Id null,
            // ProductId -1 when none is passed, FormatTypeId 3, Name "A4" and Quantity 2.
            return new MutablePriceTagFormatEntity(id: null, productId: productId, formatTypeId: defaultFormatEntity.FormatTypeId, name: defaultFormatEntity.Name, quantity: defaultFormatEntity.Quantity);
        }

        //TO DB PriceTagDefaultFormatEntity
        public static PriceTagDefaultFormatEntity Map(this MutablePriceTagFormatEntity mutablePriceTagFormatEntity)
        {
            // FormatTypeId must be set, because .Value on a null FormatTypeId throws
            // InvalidOperationException.
            return new PriceTagDefaultFormatEntity(mutablePriceTagFormatEntity.FormatTypeId!.Value, mutablePriceTagFormatEntity.Name, mutablePriceTagFormatEntity.Quantity);
        }

        //TO DB MODEL DefaultPriceTagFormat
        public static DefaultPriceTagFormat MapToDbModel(this MutablePriceTagFormatEntity mutablePriceTagFormatEntity)
        {
            return new DefaultPriceTagFormat
            {
                Id = Guid.NewGuid(),
                FormatTypeId = mutablePriceTagFormatEntity.FormatTypeId!.Value,
                Name = mutablePriceTagFormatEntity.Name,
                Quantity = mutablePriceTagFormatEntity.Quantity
            };
        }

        //TO DB DefaultPriceTagFormatEntity
        public static PriceTagDefaultFormatEntity Map(this DefaultPriceTagFormat defaultPriceTagFormat)
        {
            return new PriceTagDefaultFormatEntity(defaultPriceTagFormat.FormatTypeId, defaultPriceTagFormat.Name, defaultPriceTagFormat.Quantity);
        }
    }
}
