/*
 * Converts product data in two directions: a product-properties DTO into a ProductEntity, and a
 * cart MutableProductEntity into the MutableProduct database model. The first mapping joins the
 * nested Product with market-specific data. The second copies the entity's fields, adding a fresh
 * row key and a unit id supplied by the caller.
 */
using System;
using System.Linq;
using Assistant.Data.Domain;
using Assistant.Data.Dtos.Assortment.Goods;
using Assistant.Data.Dtos.Assortment.Goods.Product;
using Assistant.Data.Entities.Assortment.Goods;
using Assistant.Data.Entities.Assortment.Goods.Product;
using Assistant.Data.Entities.Documents.Sales;
using Assistant.Extensions;

namespace Assistant.Mappers
{
    public static class MutableProductMapper
    {
        public static ProductEntity Map(this ProductPropertiesDto productPropertiesDto)
        {
            return new ProductEntity(
                id: productPropertiesDto.Product.Id,
                goodType: productPropertiesDto.Product.GoodType,
                price: productPropertiesDto.MarketProperties?.Price,
                oldPrice: productPropertiesDto.Product.OnlineProperties?.OldPrice,
                barCode: productPropertiesDto.Product.BarCode,
                vendorCode: productPropertiesDto.Product.VendorCode, 
                name: productPropertiesDto.Product.OnlineProperties?.Name ?? productPropertiesDto.Product.Name, 
                previewPicture: productPropertiesDto.Product.OnlineProperties?.PreviewPicture,
                rest: productPropertiesDto.MarketProperties?.Rest,
                unitEntity: Mappers.UnitMapper.MapToUnitEntity(productPropertiesDto.Product),
                doNotControlRests: productPropertiesDto.Product.DoNotControlRests,
                productBadges: productPropertiesDto.Product.GetBadges(),
                isEkd: productPropertiesDto.Product.IsEkd,
                isAut: productPropertiesDto.Product.IsAut,
                brandImageUrl: productPropertiesDto.Product.OnlineProperties?.BrandImage?.File?.Source,
                imagePaths: productPropertiesDto.Product.OnlineProperties?.Images?.Select(i => i.Path)?.ToList(),
                properties: productPropertiesDto.Product.OnlineProperties?.Properties?.DisplayProperties?.Map()?.ToList(),
                detailText: productPropertiesDto.Product.OnlineProperties?.DetailText);
        }
        
        /// <summary>
        /// Each call creates a new Guid for Id, so mapping the same entity twice gives two models
        /// with different keys, while ProductId keeps the product's own id. UnitId comes from the
        /// caller, but GoodFlag is read from UnitEntity, which therefore must not be null.
        /// </summary>
        public static MutableProduct MapToDbModel(this MutableProductEntity mutableProductEntity, Guid unitId)
        {
            return new MutableProduct
            {
                Id = Guid.NewGuid(), 
                ProductId = mutableProductEntity.Id, 
                GoodType = mutableProductEntity.GoodType, 
                Name = mutableProductEntity.Name, 
                BarCode = mutableProductEntity.BarCode,
                VendorCode = mutableProductEntity.VendorCode, 
                Price = mutableProductEntity.Price, 
                OldPrice = mutableProductEntity.OldPrice, 
                Rest = mutableProductEntity.Rest, 
                IsRestsIgnored = mutableProductEntity.IsRestsIgnored, 
                Quantity = mutableProductEntity.Quantity, 
                PreviewPicture = mutableProductEntity.PreviewPicture, 
                UnitId = unitId,
                GoodFlag = mutableProductEntity.UnitEntity.GoodFlag, 
                IsForRequest = mutableProductEntity.IsForRequest, 
                NdsTypeId = mutableProductEntity.NdsTypeId, 
                NdsValue = mutableProductEntity.NdsValue
            };
        }
    }
}
