/*
 * Turns order data from the server into order, product and store entities. An order maps its
 * scalar fields directly and its state through the shared state mapper, given no quick actions.
 * Each order item goes through a chain: it becomes a ProductEntity with a resolved image and unit,
 * which is then wrapped in a PurchasedProductEntity carrying price, discount, tax, quantity and
 * the owning order's id. Store mapping is separate from the order path.
 */
using Assistant.Data.Dtos.Documents.Sales;
using Assistant.Data.Entities.Assortment.Goods;
using Assistant.Data.Entities.Assortment.Goods.Product;
using Assistant.Data.Entities.Documents.Catalog;
using Assistant.Data.Entities.Documents.Sales;
using Assistant.Data.Enums;
using Assistant.Data.Enums.Catalog;
using Assistant.Extensions;
using Assistant.Mappers.Catalog;
using Assistant.ViewModel.Documents.ContextActions;
using System.Collections.Generic;
using System.Linq;
using Assistant.Data.Dtos.Documents.Sales.Create;
using Assistant.Data.Entities;
using Assistant.Data.Dtos.Assortment.Goods;
using Assistant.Data.Dtos.Documents.Services.QuickAction;

namespace Assistant.Mappers
{
    public static class OrdersMapper
    {
        /// <summary>
        /// The method group resolves to the single-order overload below, and the list is built
        /// eagerly.
        /// </summary>
        public static IList<OrderEntity> Map(this IEnumerable<OrderDto> ordersDtos)
        {
            return ordersDtos.Select(Map).ToList();
        }

        public static OrderEntity Map(this OrderDto orderDto)
        {
            // A null Items array leaves items null rather than empty, and that null is passed on
            // to the entity.
            var items = orderDto.Items?.Map(orderDto.Id);
            var documentState = orderDto.DocumentState.Map<ActionType>(Enumerable.Empty<QuickActionDto>().ToList());

            // DocumentCustomer is read without a null check, so an order without a customer throws
            // a NullReferenceException here.
            return new OrderEntity(
                orderDto.Id,
                orderDto.Name,
                orderDto.Number,
                orderDto.Basis,
                orderDto.DocumentCode,
                documentState,
                orderDto.Amount,
                orderDto.AmountNds,
                orderDto.DiscountAmount,
                orderDto.DepartmentId,
                orderDto.DepartmentFullname,
                orderDto.ParentId,
                orderDto.ParentName,
                orderDto.AuthorId,
                orderDto.AuthorName,
                orderDto.DocumentCustomer.FullName,
                orderDto.DocumentCustomer.Phone,
                orderDto.DateOfCreation,
                orderDto.Expected,
                orderDto.IsExpectedSet,
                orderDto.PaidAmt,
                orderDto.PaidPercent,
                orderDto.MarketId,
                orderDto.MarketName,
                orderDto.StoreId,
                orderDto.StoreName,
                items);
        }

        public static IList<MarketStoreEntity> Map(this IEnumerable<MarketStoreDto> stores) =>
            stores
                .Select(
                    s =>
                        new MarketStoreEntity(
                            s.Id,
                            s.Name,
                            s.CompanyName,
                            s.StoreTypeId,
                            s.HasWms))
                .ToList();

        /// <summary>
        /// Every item receives the same orderId, which ends up as the saleId of its purchased
        /// product.
        /// </summary>
        private static IList<IMutableProductEntity> Map(this IEnumerable<OrderItemDto> orderItems, long orderId)
        {
            return orderItems.Select(e => ToProductEntity(e, orderId)).ToList();
        }

        private static IMutableProductEntity ToProductEntity(this OrderItemDto orderItemDto, long orderId)
        {
            // The online preview picture is used when it is present and non-empty. Otherwise a
            // path is derived from the good type and vendor code, so a good with no online
            // properties still gets an image.
            var imageUrl = orderItemDto.Good.OnlineProperties?.PreviewPicture;
            if (string.IsNullOrEmpty(imageUrl))
                imageUrl = orderItemDto.Good.GoodType.GetImagePathByVendorCode(orderItemDto.Good.VendorCode);

            var unit = orderItemDto.Good.MapToUnitEntity();

            // Each piece of optional online data (brand image, gallery paths, display properties,
            // detail text) is null, not empty, when OnlineProperties or any link along its path is
            // null.
            var product = new ProductEntity(
                orderItemDto.Good.Id,
                orderItemDto.Good.GoodType,
                orderItemDto.PriceNds,
                orderItemDto.OldPriceNds,
                orderItemDto.Good.BarCode,
                orderItemDto.Good.VendorCode,
                orderItemDto.Good.Name,
                imageUrl,
                orderItemDto.Rest,
                unit,
                orderItemDto.Good.DoNotControlRests,
                orderItemDto.Good.GetBadges(false),
                orderItemDto.Good.IsEkd,
                orderItemDto.Good.IsAut,
                orderItemDto.Good.OnlineProperties?.BrandImage?.File?.Source,
                orderItemDto.Good.OnlineProperties?.Images?.Select(i => i.Path).ToList(),
                orderItemDto.Good.OnlineProperties?.Properties?.DisplayProperties?.Map().ToList(),
                orderItemDto.Good.OnlineProperties?.DetailText);

            return orderItemDto.ToPurchasedProductEntity(orderId, product);
        }

        private static IMutableProductEntity ToPurchasedProductEntity(
            this OrderItemDto orderItemDto,
            long saleId,
            IProductEntity productEntity)
        {
            DiscountEntity discountEntity = null;

            // A discount entity exists only for a positive DiscountAmount; a zero or negative
            // amount leaves it null. With an old price of 120, a total old price of 240 and a
            // discount of 40, the entity holds those three values.
            if (orderItemDto.DiscountAmount > decimal.Zero)
            {
                discountEntity = new DiscountEntity(
                    orderItemDto.OldPriceNds,
                    orderItemDto.TotalOldPriceNds,
                    orderItemDto.DiscountAmount);
            }

            // A missing NdsTypeId falls back to the default value of its type.
            return new PurchasedProductEntity(
                productEntity,
                orderItemDto.LineTotalNds,
                discountEntity,
                orderItemDto.NdsTypeId ?? default,
                orderItemDto.NdsValue,
                orderItemDto.IsForRequest,
                orderItemDto.Quantity,
                saleId);
        }
    }
}
