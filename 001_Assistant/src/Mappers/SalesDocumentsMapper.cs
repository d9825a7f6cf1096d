/*
 * Builds sale document entities from sale DTOs, copies them, and turns sale line entities back
 * into request DTOs. Loading a SaleDto maps its header fields and sends each item through
 * ToProductEntity. That method builds a ProductEntity from the item's good, then wraps it as a
 * PurchasedProductEntity with line total, discount and NDS data, tagged with the sale Id. Clone
 * keeps the header but rebuilds each line without a total or a discount.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assistant.Data.Dtos.Assortment.Goods;

using Assistant.Data.Dtos.Documents.Sales;
using Assistant.Data.Dtos.Documents.Services.QuickAction;
using Assistant.Data.Entities;
using Assistant.Data.Entities.Assortment.Goods;
using Assistant.Data.Entities.Assortment.Goods.Product;
using Assistant.Data.Entities.Documents.Sales;
using Assistant.Extensions;
using Assistant.Mappers.Catalog;
using Assistant.ViewModel.Documents.ContextActions;

namespace Assistant.Mappers
{
    public static class SalesDocumentsMapper
    {
        public static SaleEntity Clone(this SaleEntity saleEntity)
        {
            var items = new List<IMutableProductEntity>();

            // The foreach casts each item to MutableProductEntity, so an item of any other
            // IMutableProductEntity type throws InvalidCastException.
            foreach (MutableProductEntity item in saleEntity.Items)
            {
                // The copy keeps the product, NDS data, request flag, quantity and document id. It
                // resets the line total to zero and drops any discount.
                var purchasedProductEntity = new PurchasedProductEntity(item.Product, totalPositionPrice: Decimal.Zero, discount: null, 
                item.NdsTypeId, item.NdsValue, item.IsForRequest, item.Quantity, item.DocumentId);
                items.Add(purchasedProductEntity);
            }

        // Header totals are copied unchanged, so the copy's header amounts match the source while
        // its lines carry zero totals.
        return new SaleEntity(
                documentId: saleEntity.Id,
                name: saleEntity.Name,
                number: saleEntity.Number,
                basis: saleEntity.Basis,
                documentState: saleEntity.DocumentState,
                amount: saleEntity.TotalPrice,
                amountNds: saleEntity.TotalPriceWithNds,
                totalDiscount: saleEntity.TotalDiscount,
                departmentId: saleEntity.DepartmentId,
                departmentName: saleEntity.DepartmentName,
                parentId: saleEntity.ParentId,
                parentName: saleEntity.ParentName,
                authorId: saleEntity.AuthorId,
                authorName: saleEntity.AuthorName,
                dateOfCreation: saleEntity.DateOfCreation,
                barcode: saleEntity.Barcode,
                checkCode: saleEntity.CheckCode,
                clientName: saleEntity.ClientName,
                clientPhone: saleEntity.ClientPhone,
                jallarixCardNumber: saleEntity.JallarixCardNumber,
                items: items);
        }

        //TO DB ENTITY SalesDocuments
        public static SaleEntity Map(this SaleDto saleDto)
        {
            // DocumentCustomer must be non-null, because FullName and Phone are read without a
            // null check. The state mapping is given an empty quick-action list.
            return new SaleEntity(saleDto.Id, saleDto.Name, saleDto.Number, saleDto.Basis, saleDto.DocumentState.Map<ActionType>(new List<QuickActionDto>()),
            saleDto.Amount, saleDto.AmountNds, saleDto.DiscountAmount, saleDto.DepartmentId, saleDto.DepartmentFullname,
            saleDto.ParentId, saleDto.ParentName, saleDto.AuthorId, saleDto.AuthorName, saleDto.DateOfCreation,
            saleDto.DocumentCode, saleDto.CheckCode, saleDto.DocumentCustomer.FullName, saleDto.DocumentCustomer.Phone,
            saleDto.CardId, saleDto.Items?.Map(saleDto.Id));
        }

        public static IList<SaleItemBaseDto> Map(this IEnumerable<SaleItemBaseEntity> saleItemBaseEntities)
        {
            return saleItemBaseEntities
                .Select(Map)
                .ToList();
        }

        private static SaleItemBaseDto Map(this SaleItemBaseEntity saleItemBaseEntity)
        {
            return new SaleItemBaseDto
            {
                GoodId = saleItemBaseEntity.GoodId,
                BarCode = saleItemBaseEntity.BarCode,
                Quantity = saleItemBaseEntity.Quantity.TruncateToFractionWithoutRounding(6)
            };
        }

        private static IList<IMutableProductEntity> Map(this IEnumerable<SaleItemDto> saleItemsEntities, long saleId)
        {
            return saleItemsEntities
                .Select(e => e.ToProductEntity(saleId))
                .ToList();
        }

        private static IMutableProductEntity ToProductEntity(this SaleItemDto saleItemDto, long saleId)
        {
            var previewPicture = saleItemDto.Good.OnlineProperties?.PreviewPicture;
            // OnlineProperties is optional. When it or its PreviewPicture yields null or empty,
            // the picture path is derived from the good type and vendor code.
            if (String.IsNullOrEmpty(previewPicture))
            {
                previewPicture = saleItemDto.Good.GoodType.GetImagePathByVendorCode(saleItemDto.Good.VendorCode);
            }
            var unitEntity = saleItemDto.Good.MapToUnitEntity();
            // Prices are taken with NDS from PriceNds and OldPriceNds. Brand image, images,
            // properties and detail text are all null when OnlineProperties is null.
            var productEntity = new ProductEntity(
                id: saleItemDto.Good.Id,
                goodType: saleItemDto.Good.GoodType,
                price: saleItemDto.PriceNds,
                oldPrice: saleItemDto.OldPriceNds,
                barCode: saleItemDto.Good.BarCode,
                vendorCode: saleItemDto.Good.VendorCode,
                name: saleItemDto.Good.Name,
                previewPicture: previewPicture,
                rest: saleItemDto.Rest,
                unitEntity: unitEntity,
                doNotControlRests: saleItemDto.Good.DoNotControlRests,
                productBadges: saleItemDto.Good.GetBadges(),
                isEkd: saleItemDto.Good.IsEkd,
                isAut: saleItemDto.Good.IsAut,
                brandImageUrl: saleItemDto.Good.OnlineProperties?.BrandImage?.File?.Source,
                imagePaths: saleItemDto.Good.OnlineProperties?.Images?.Select(i => i.Path).ToList(),
                properties: saleItemDto.Good.OnlineProperties?.Properties?.DisplayProperties?.Map().ToList(),
                detailText: saleItemDto.Good.OnlineProperties?.DetailText);
            return ToPurchasedProductEntity(saleItemDto, productEntity, saleId);
        }

        private static IMutableProductEntity ToPurchasedProductEntity(this SaleItemDto saleItemDto, IProductEntity productEntity, long saleId)
        {
            DiscountEntity? discount = null;
            // A discount is created only for a positive DiscountAmount, and zero or negative
            // leaves it null. Example: DiscountAmount 50 with OldPriceNds 500 and TotalOldPriceNds
            // 1000 gives DiscountEntity(500, 1000, 50).
            if (saleItemDto.DiscountAmount > decimal.Zero)
            {
                discount = new DiscountEntity(saleItemDto.OldPriceNds, saleItemDto.TotalOldPriceNds, saleItemDto.DiscountAmount);
            }
            
            var purchasedProductEntity = new PurchasedProductEntity 
            (
                productEntity: productEntity,
                totalPositionPrice: saleItemDto.LineTotalNds,
                discount: discount,
                ndsTypeId: saleItemDto.NdsTypeId.GetValueOrDefault(),
                ndsValue: saleItemDto.NdsValue,
                isForRequest: false,
                quantity: saleItemDto.Quantity,
                documentId: saleId
            );
            return purchasedProductEntity;
        }
    }
}
