/*
 * Converts invoice DTOs into invoice entities, including each invoice's line items as purchased
 * products. The public Map for one invoice copies the header fields, takes agent data only when an
 * agent is present, and passes its own Id down to the private item mappers. Each item goes first
 * through ToProductEntity, which builds the product with a fallback image, and then through
 * ToPurchasedProductEntity, which wraps it with the line total, VAT data, quantity and an optional
 * discount.
 */
using System.Collections.Generic;
using System.Linq;
using Assistant.Data.Domain;
using Assistant.Data.Dtos.Assortment.Goods;
using Assistant.Data.Dtos.Documents;
using Assistant.Data.Dtos.Documents.Sales;
using Assistant.Data.Dtos.Documents.Services.QuickAction;
using Assistant.Data.Entities;
using Assistant.Data.Entities.Assortment.Goods;
using Assistant.Data.Entities.Assortment.Goods.Product;
using Assistant.Data.Entities.Documents.PriceLabels;
using Assistant.Data.Entities.Documents.Sales;
using Assistant.Data.Enums;
using Assistant.Data.Enums.Documents;
using Assistant.Extensions;
using Assistant.Mappers.Catalog;
using Assistant.ViewModel.Documents.ContextActions;
using RENRILIO.Extensions;

namespace Assistant.Mappers
{
    public static class InvoicesMapper
    {
        public static IList<InvoiceEntity> Map(this IEnumerable<InvoiceDto> invoicesDto)
        {
            return invoicesDto.Select(Map).ToList();
        }
        
        public static InvoiceEntity Map(this InvoiceDto invoiceDto)
        {
            return new InvoiceEntity(
                documentId: invoiceDto.Id,
                name: invoiceDto.Name,
                number: invoiceDto.Number,
                basis: invoiceDto.Basis,
                barcode: invoiceDto.DocumentCode,
                documentState: invoiceDto.DocumentState.Map<ActionType>(Enumerable.Empty<QuickActionDto>().ToList()),
                amount: invoiceDto.Amount,
                amountNds: invoiceDto.AmountNds,
                totalDiscount: invoiceDto.DiscountAmount,
                departmentId: invoiceDto.DepartmentId,
                departmentName: invoiceDto.DepartmentFullname,
                parentId: invoiceDto.ParentId,
                parentName: invoiceDto.ParentName,
                authorId: invoiceDto.AuthorId,
                authorName: invoiceDto.AuthorName,
                dateOfCreation: invoiceDto.DateOfCreation,
                agentId: invoiceDto.Agent?.PotamusAgentId,
                agentTitle: invoiceDto.Agent?.Title,
                inn: invoiceDto.Agent?.Inn,
                edrpou: invoiceDto.Agent?.Edrpou,
                phones: invoiceDto.Agent?.Phones,
                marketId: invoiceDto.MarketId,
                marketName: invoiceDto.MarketName,
                jallarixCardNumber: invoiceDto.CardId,
                items: invoiceDto.Items?.Map(invoiceDto.Id));
        }
        
        /// <summary>
        /// Maps every item eagerly and in order, stamping each with the given order id.
        /// </summary>
        private static IList<IMutableProductEntity> Map(this IEnumerable<InvoiceItemDto> invoiceItems, long orderId)
        {
            return invoiceItems.Select(e => e.ToProductEntity(orderId)).ToList();
        }

        private static IMutableProductEntity ToProductEntity(this InvoiceItemDto invoiceItemDto, long invoiceId)
        {
            // The online preview picture takes precedence; when it is null or empty, a path is
            // derived from the good type and vendor code instead.
            string imagePath = invoiceItemDto.Good.OnlineProperties?.PreviewPicture;
            if (string.IsNullOrEmpty(imagePath))
                imagePath = invoiceItemDto.Good.GoodType.GetImagePathByVendorCode(invoiceItemDto.Good.VendorCode);
            UnitEntity unitEntity = UnitMapper.MapToUnitEntity(invoiceItemDto.Good);
            // Price fields come from the invoice line (PriceNew, OldPriceNds), while identity,
            // flags and online properties come from the nested Good; any missing link in an online
            // property chain yields null.
            ProductEntity productEntity = new ProductEntity(
                id: invoiceItemDto.Good.Id,
                goodType: invoiceItemDto.Good.GoodType,
                price: invoiceItemDto.PriceNew,
                oldPrice: invoiceItemDto.OldPriceNds,
                barCode: invoiceItemDto.Good.BarCode,
                vendorCode: invoiceItemDto.Good.VendorCode,
                name: invoiceItemDto.Good.Name,
                previewPicture: imagePath,
                rest: invoiceItemDto.Rest,
                unitEntity: unitEntity,
                doNotControlRests: invoiceItemDto.Good.DoNotControlRests,
                productBadges: invoiceItemDto.Good.GetBadges(),
                isEkd: invoiceItemDto.Good.IsEkd,
                isAut: invoiceItemDto.Good.IsAut,
                brandImageUrl: invoiceItemDto.Good.OnlineProperties?.BrandImage?.File?.Source,
                imagePaths: invoiceItemDto.Good.OnlineProperties?.Images?.Select(i => i.Path)?.ToList(),
                properties: invoiceItemDto.Good.OnlineProperties?.Properties?.DisplayProperties?.Map()?.ToList(),
                detailText: invoiceItemDto.Good.OnlineProperties?.DetailText
                );
            return invoiceItemDto.ToPurchasedProductEntity(invoiceId, productEntity);
        }
        
        private static IMutableProductEntity ToPurchasedProductEntity(this InvoiceItemDto invoiceItemDto, long saleId, IProductEntity productEntity)
        {
            DiscountEntity discount = null;
            // A discount is created only when DiscountAmount is positive. For example,
            // DiscountAmount 0 leaves discount null, while 15 builds a discount from OldPriceNds,
            // TotalOldPriceNds and 15.
            if (invoiceItemDto.DiscountAmount > 0)
            {
                discount = new DiscountEntity(invoiceItemDto.OldPriceNds, invoiceItemDto.TotalOldPriceNds, invoiceItemDto.DiscountAmount);
            }
            // A missing NdsTypeId becomes 0, and saleId here receives the invoice id passed down
            // from ToProductEntity.
            return new PurchasedProductEntity(productEntity, invoiceItemDto.LineTotalNew, discount, invoiceItemDto.NdsTypeId??0,
                invoiceItemDto.NdsValue, invoiceItemDto.IsForRequest, invoiceItemDto.Quantity, saleId);
        }
    }
}
