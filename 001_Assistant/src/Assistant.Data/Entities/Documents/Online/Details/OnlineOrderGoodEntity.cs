/*
 * One line of an online order: it wraps an IProductEntity for product data and adds the order's
 * own quantities, comments, barcodes and virtual-store choices. Product-derived properties such as
 * Name, Price and ImagePaths read Product on each access. ProductId and Rest are instead stored
 * once at construction. ProductStatus is derived from the accepted and refused quantities on every
 * read. UpdateProductProperties replaces the wrapped product and notifies both bindings and event
 * subscribers.
 */
using System;
using System.Collections.Generic;
using Assistant.Data.Entities.Assortment.Goods;
using Assistant.Data.Entities.Assortment.Goods.Product;
using Assistant.Data.Enums;
using Assistant.Data.Enums.OnlineOrders;
using MvvmCross.ViewModels;

namespace Assistant.Data.Entities.Documents.Online.Details
{
    public class OnlineOrderGoodEntity : MvxNotifyPropertyChanged, IOnlineProductEntity, IUpdatableProductEntity, IProductEntity
    {
        public OnlineOrderGoodEntity(IProductEntity productEntity,
            long requestLineId,
            string comments,
            string comments1C,
            bool isAot,
            string place,
            string provisionCancelType,
            long provisionCancelTypeId,
            decimal restDateOfCreation,
            decimal quantity,
            decimal acceptedQuantity,
            decimal refusedQuantity,
            decimal rest,
            string fDepartmentName,
            string[] barcodes,
            VirtualStoreReceiverEntity virtualStoreReceiver,
            List<VirtualStoreEntity> virtualStores
        )
        {
            Product = productEntity;
            // Captured from the initial product and not changed by UpdateProductProperties, so it
            // can differ from the current Product's id after a swap.
            ProductId = productEntity.ProductId;
            RequestLineId = requestLineId;
            Comments = comments;
            Comments1C = comments1C;
            IsAot = isAot;
            Place = place;
            ProvisionCancelType = provisionCancelType;
            ProvisionCancelTypeId = provisionCancelTypeId;
            RestDateOfCreation = restDateOfCreation;
            Quantity = quantity;
            AcceptedQuantity = acceptedQuantity;
            RefusedQuantity = refusedQuantity;
            Rest = rest;
            FDepartmentName = fDepartmentName;
            Barcodes = barcodes;
            VirtualStoreReceiver = virtualStoreReceiver;
            // A null list is replaced with an empty one, so VirtualStores is non-null after
            // construction unless it is later set to null.
            VirtualStores = virtualStores ?? new List<VirtualStoreEntity>();
        }

        public IProductEntity Product { get; private set; }
        
        public long ProductId { get; }
        
        public long RequestLineId { get; }
        
        public string Comments { get; set; }
        
        public string Comments1C { get; set; }
        
        public bool IsAot { get; set; }
        
        public string Place { get; }
        
        public string ProvisionCancelType { get; set; }
        
        public long ProvisionCancelTypeId { get; set; }
        
        public decimal RestDateOfCreation { get; }
        
        public decimal Quantity { get; }
        
        /// <summary>
        /// Plain auto-properties that raise no PropertyChanged when set. ProductStatus bindings
        /// refresh only on some other notification, such as RaiseAllPropertiesChanged.
        /// </summary>
        public decimal AcceptedQuantity { get; set; }
        
        public decimal RefusedQuantity { get; set; }
        
        public GoodType GoodType => Product.GoodType;

        public decimal? Price => Product.Price;
        
        public decimal? OldPrice => Product.OldPrice;

        public string BarCode => Product.BarCode;
        public string VendorCode => Product.VendorCode;

        public string Name => Product.Name;
        
        public string PreviewPicture => Product.PreviewPicture;
        
        public UnitEntity UnitEntity => Product.UnitEntity;
        
        /// <summary>
        /// Taken from the rest argument rather than forwarded to Product, so replacing Product
        /// leaves it unchanged.
        /// </summary>
        public decimal? Rest { get; private set; }

        public bool IsInStock => Product.IsInStock;
        /// <summary>
        /// Unlike in HistoryProductEntity, this flag follows the current Product.
        /// </summary>
        public bool IsRestsIgnored => Product.IsRestsIgnored;
        public string BrandImageUrl => Product.BrandImageUrl;
        public string DetailText => Product.DetailText;
        public IList<string> ImagePaths => Product.ImagePaths;
        public IList<DisplayPropertiesEntity> Properties => Product.Properties;
        public Badges ProductBadges => Product.ProductBadges;
        public bool IsEkd => Product.IsEkd;
        public bool IsAut => Product.IsAut;
        public string FDepartmentName { get; }
        public string[] Barcodes { get; }
        public VirtualStoreReceiverEntity VirtualStoreReceiver { get; set; }
        public List<VirtualStoreEntity> VirtualStores { get; set; }

        /// <summary>
        /// Refusal wins: any RefusedQuantity above 0 gives Refused, even when AcceptedQuantity
        /// equals Quantity. Otherwise exact equality gives Collected; for example Quantity 3 with
        /// Accepted 3 and Refused 0. Accepted 2 with Refused 0 gives None, and Quantity 0 with
        /// Accepted 0 gives Collected.
        /// </summary>
        public OnlineOrderProductItemStatus ProductStatus
        {
            get
            {
                if (RefusedQuantity > 0)
                {
                    return OnlineOrderProductItemStatus.Refused;
                }

                if (AcceptedQuantity == Quantity)
                {
                    return OnlineOrderProductItemStatus.Collected;
                }

                return OnlineOrderProductItemStatus.None;
            }
        }

        public event EventHandler ProductPropertiesChanged;

        /// <summary>
        /// Takes a concrete ProductEntity and stores it as the IProductEntity. Bindings are
        /// refreshed through RaiseAllPropertiesChanged before ProductPropertiesChanged fires.
        /// </summary>
        public void UpdateProductProperties(Assistant.Data.Entities.Assortment.Goods.Product.ProductEntity entity)
        {
            Product = entity;
            RaiseAllPropertiesChanged();
            ProductPropertiesChanged?.Invoke(this, System.EventArgs.Empty);
        }
    }
}
