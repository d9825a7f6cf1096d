/*
 * Converts price tag formats in both directions: the list overload sends each format through the
 * single-item Map, which takes the product id from the tag, while MapToDbModel builds the reverse
 * object using a product id the caller supplies.
 */
using System.Collections.Generic;
using System.Linq;

using Assistant.Data.Domain;
using Assistant.Data.Entities.Documents.PriceLabels;

namespace Assistant.Mappers
{
    public static class SelectedPriceTagFormatMapper
    {
        public static IList<MutablePriceTagFormatEntity> Map(this IEnumerable<MutablePriceTagFormat> dtos, MutablePriceTag mutablePriceTag)
        {
            // ToList runs the mapping at once; an empty sequence gives an empty list.
            return dtos.Select(d => d.Map(mutablePriceTag)).ToList();
        }

        public static MutablePriceTagFormatEntity Map(this MutablePriceTagFormat mutableFormat, MutablePriceTag mutablePriceTag)
        {
            return new MutablePriceTagFormatEntity(null, mutablePriceTag.ProductId, mutableFormat.FormatTypeId, mutableFormat.Name, mutableFormat.Quantity);
        }

        public static MutablePriceTagFormat MapToDbModel(this MutablePriceTagFormatEntity formatEntity, long productId)
        {
            return new MutablePriceTagFormat()
            {
                Id = System.Guid.NewGuid(),
                FormatTypeId = formatEntity.FormatTypeId,
                Name = formatEntity.Name,
                ProductId = productId,
                Quantity = formatEntity.Quantity
            };
        }
    }
}
