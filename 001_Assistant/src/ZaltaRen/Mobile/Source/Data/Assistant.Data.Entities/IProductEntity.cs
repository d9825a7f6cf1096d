/*
 * Read-only view of a product. It covers identity, type, prices, codes, names, images, unit, stock
 * rest, display properties, badge flags and two boolean markers. The price, old price and rest are
 * nullable, so a product may lack any of them. ProductBadges is a flags value, so one product can
 * carry several badges at once.
 */
using System.Collections.Generic;
using Assistant.Data.Entities.Assortment.Goods;
using Assistant.Data.Enums;

namespace Assistant.Data.Entities;

public interface IProductEntity
{
    long ProductId { get; }

    GoodType GoodType { get; }

    decimal? Price { get; }

    decimal? OldPrice { get; }

    string BarCode { get; }

    string VendorCode { get; }

    string Name { get; }

    string PreviewPicture { get; }

    UnitEntity UnitEntity { get; }

    /// <summary>
    /// Nullable rest together with the IsRestsIgnored flag lets a product show no stock figure.
    /// </summary>
    decimal? Rest { get; }

    bool IsInStock { get; }

    bool IsRestsIgnored { get; }

    string BrandImageUrl { get; }

    string DetailText { get; }

    IList<string> ImagePaths { get; }

    IList<DisplayPropertiesEntity> Properties { get; }

    Badges ProductBadges { get; }

    bool IsEkd { get; }

    bool IsAut { get; }
}
