/*
 * Converts a price tag format to its mutable form and maps a trade product's NdsTypeId to a
 * localized title.
 */
using Assistant.Data.Entities.Assortment.Goods;
using Assistant.Data.Entities.Documents.PriceLabels;
using Assistant.Data.Entities.Documents.Sales;
using Assistant.Resources;

namespace Assistant.Extensions;

public static class MutableExtensions
{
    public static MutablePriceTagFormatEntity ToMutable(this IPriceTagFormatEntity priceTagFormatEntity, MutablePriceTagEntity mutablePriceTagEntity)
    {
        if (priceTagFormatEntity is MutablePriceTagFormatEntity mutablePriceTagFormatEntity)
        {
            return mutablePriceTagFormatEntity;
        }

        // The product id comes from the given mutable price tag, not from the format. The format
        // type id and name are copied, and the remaining arguments are null and 0.
        return new MutablePriceTagFormatEntity(null, mutablePriceTagEntity.ProductId, priceTagFormatEntity.FormatTypeId, priceTagFormatEntity.Name, 0);
    }

    /// <summary>
    /// Ids 1 through 8 each have their own string. Any other id, including 0 or a negative one,
    /// gets the unknown title.
    /// </summary>
    public static string ToNdsTypeDescription(this ITradeProductEntity entity) =>
        entity.NdsTypeId switch
        {
            1 => Strings.NdsTypeId1Title,
            2 => Strings.NdsTypeId2Title,
            3 => Strings.NdsTypeId3Title,
            4 => Strings.NdsTypeId4Title,
            5 => Strings.NdsTypeId5Title,
            6 => Strings.NdsTypeId6Title,
            7 => Strings.NdsTypeId7Title,
            8 => Strings.NdsTypeId8Title,

            _ => Strings.NdsTypeIdUnknownTitle
        };
}
