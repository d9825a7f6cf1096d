/*
 * Moves price tags between the stored MutablePriceTag record, the editable MutablePriceTagEntity
 * and the product entity it wraps. Loading builds a minimal ProductEntity from the stored fields
 * and takes badges and the Ekd flag from optional remainders data. Saving writes back only id,
 * type, name, codes, price, unit and picture, under a new Guid. MapToProduct turns an editable tag
 * back into a full product, and Clone copies a tag and rebuilds its format entities.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assistant.Data.Domain;
using Assistant.Data.Entities;
using Assistant.Data.Entities.Assortment.Goods;
using Assistant.Data.Entities.Assortment.Goods.Product;
using Assistant.Data.Entities.Documents.PriceLabels;
using Assistant.Data.Enums;
using Assistant.Extensions;

namespace Assistant.Mappers
{
    public static class PriceTagMapper
    {
        //TO MODEL MutablePriceTagEntity
        public static MutablePriceTagEntity Map(this MutablePriceTag mutablePriceTag, IEnumerable<MutablePriceTagFormat>? selectedPriceTagFormats, ProductRemaindersEntity? productRemaindersEntity)
        {
            // A null format sequence gives an empty list rather than null, so the tag entity
            // always gets a format list.
            var selectedFormats = selectedPriceTagFormats != null
                ? selectedPriceTagFormats
                    .ToList()
                    .Map(mutablePriceTag)
                : new List<MutablePriceTagFormatEntity>();

            // The stored record holds only the unit name, so the unit is rebuilt as a Pieces unit
            // with both decimal arguments set to one.
            var unitEntity = new UnitEntity(mutablePriceTag.ProductId, mutablePriceTag.Unit, true, GoodFlag.Pieces, decimal.One, decimal.One);
            // Fields that the stored record lacks get fixed values: no old price and no rest,
            // rests not controlled, and isAut false. isEkd is false when no remainders entity is
            // given.
            var def = new ProductEntity(id: mutablePriceTag.ProductId,
                                          goodType: mutablePriceTag.GoodType,
                                          price: mutablePriceTag.Price,
                                          oldPrice: null,
                                          barCode: mutablePriceTag.BarCode,
                                          vendorCode: mutablePriceTag.VendorCode,
                                          name: mutablePriceTag.Name,
                                          previewPicture: mutablePriceTag.PreviewPicture,
                                          rest: null,
                                          unitEntity: unitEntity,
                                          doNotControlRests: true,
                                          productBadges: productRemaindersEntity.GetBadges(),
                                          isEkd: productRemaindersEntity?.IsEkd ?? false,
                                          isAut: false);

            return new MutablePriceTagEntity(product: def, documentId: null, selectedFormats: selectedFormats);
        }

        //TO MutablePriceTagEntity
        public static MutablePriceTagEntity MapToMutablePriceTag(this IProductEntity productEntity)
        {
            var selectedFormats = new List<MutablePriceTagFormatEntity>();
            
            return new MutablePriceTagEntity(product: productEntity,
                                             documentId: null,
                                             selectedFormats: selectedFormats);
        }

        //TO IProductEntity
        public static IProductEntity MapToProduct(this MutablePriceTagEntity mutablePriceTagEntity)
        {
            // UnitEntity must be non-null. Only its Name is kept, and the other unit arguments are
            // reset the same way as in the load path.
            var unitEntity = new UnitEntity(mutablePriceTagEntity.ProductId, mutablePriceTagEntity.UnitEntity!.Name, true, GoodFlag.Pieces, decimal.One, decimal.One);
            // Unlike the load path, this keeps the tag's old price, rest, badges and flags. It
            // also reads the brand image, images and properties from the wrapped Product.
            return new ProductEntity(id: mutablePriceTagEntity.ProductId,
                                          goodType: mutablePriceTagEntity.GoodType,
                                          price: mutablePriceTagEntity.Price,
                                          oldPrice: mutablePriceTagEntity.OldPrice,
                                          barCode: mutablePriceTagEntity.BarCode,
                                          vendorCode: mutablePriceTagEntity.VendorCode,
                                          name: mutablePriceTagEntity.Name,
                                          previewPicture: mutablePriceTagEntity.PreviewPicture,
                                          rest: mutablePriceTagEntity.Rest,
                                          unitEntity: unitEntity,
                                          doNotControlRests: true,
                                          productBadges: mutablePriceTagEntity.ProductBadges,
                                          isEkd: mutablePriceTagEntity.IsEkd,
                                          isAut: mutablePriceTagEntity.IsAut,
                                          brandImageUrl: mutablePriceTagEntity.Product.BrandImageUrl,
                                          imagePaths: mutablePriceTagEntity.Product.ImagePaths,
                                          properties: mutablePriceTagEntity.Product.Properties,
                                          detailText: mutablePriceTagEntity.DetailText);
        }

        //TO MODEL MutablePriceTagEntity
        public static MutablePriceTagEntity Clone(this MutablePriceTagEntity entity)
        {
            // The product object is passed on as is, so the clone and the original refer to the
            // same product. Each format is rebuilt from its five fields as a new
            // MutablePriceTagFormatEntity in a new list.
            return new MutablePriceTagEntity(
                product: entity.Product,
                documentId: entity.DocumentId,
                selectedFormats: entity.SelectedFormats
                    .Select(format => new MutablePriceTagFormatEntity(format.Id, format.ProductId, format.FormatTypeId, format.Name, format.Quantity))
                    .ToList());
        }

        //TO DB MODEL MutablePriceTag
        public static MutablePriceTag MapToDbModel(this MutablePriceTagEntity mutablePriceTagEntity)
        {
            // Old price, rest, badges and flags are not stored. A tag saved here and loaded back
            // through Map therefore gets the fixed values of the load path.
            return new MutablePriceTag
            {
                Id = Guid.NewGuid(),
                ProductId = mutablePriceTagEntity.ProductId,
                GoodType = mutablePriceTagEntity.GoodType,
                Name = mutablePriceTagEntity.Name,
                BarCode = mutablePriceTagEntity.BarCode,
                VendorCode = mutablePriceTagEntity.VendorCode,
                Price = mutablePriceTagEntity.Price.GetValueOrDefault(),
                Unit = mutablePriceTagEntity.UnitEntity!.Name!,
                PreviewPicture = mutablePriceTagEntity.PreviewPicture
            };
        }
    }
}
