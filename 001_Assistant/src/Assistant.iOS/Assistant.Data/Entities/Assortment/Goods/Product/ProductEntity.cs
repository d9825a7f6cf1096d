/*
 * Immutable product snapshot built entirely from its constructor arguments. Optional media and
 * detail fields default to null, and isAut defaults to false. The in-stock check compares Rest
 * against a minimum step taken once from the unit's GetMinQuantityStep during construction.
 * MutableProductEntity reads these values through to drive its quantity rules.
 */
using System.Collections.Generic;
using Assistant.Data.Enums;

namespace Assistant.Data.Entities.Assortment.Goods.Product
{
    public class ProductEntity : IProductEntity
    {
        private decimal _minQuantityStep;

        public ProductEntity (
            long id,
            GoodType goodType,
            decimal? price,
            decimal? oldPrice,
            string barCode,
            string vendorCode,
            string name,
            string previewPicture,
            decimal? rest,
            UnitEntity unitEntity,
            bool doNotControlRests,
            Badges productBadges,
            bool isEkd,
            bool isAut = false,
            string brandImageUrl = null,
            IList<string> imagePaths = null,
            IList<DisplayPropertiesEntity> properties = null,
            string detailText = null)
        {
            ProductId = id;
            GoodType = goodType;
            Price = price;
            OldPrice = oldPrice;
            BarCode = barCode;
            VendorCode = vendorCode;
            Name = name;
            PreviewPicture = previewPicture;
            Rest = rest;
            UnitEntity = unitEntity;
            BrandImageUrl = brandImageUrl;
            DetailText = detailText;
            // Exposed as IsRestsIgnored, which makes MutableProductEntity skip its stock cap.
            IsRestsIgnored = doNotControlRests;

            ImagePaths = imagePaths;
            Properties = properties;

            ProductBadges = productBadges;

            IsEkd = isEkd;
            IsAut = isAut;

            // Must run after UnitEntity is assigned, since it reads the unit.
            SetMinQuantityStep();
        }

        public long ProductId { get; }
        public GoodType GoodType { get; }
        public decimal? Price { get; }
        public decimal? OldPrice { get; }
        public string BarCode { get; }
        public string VendorCode { get; }
        public string Name { get; }
        public string PreviewPicture { get; }
        public decimal? Rest { get; }
        public string BrandImageUrl { get; }
        public string DetailText { get; }
        public bool IsRestsIgnored { get; }

        public IList<string> ImagePaths { get; }
        public IList<DisplayPropertiesEntity> Properties { get; }

        /// <summary>
        /// With a positive step, the product is in stock when Rest covers at least one step, so
        /// Rest 0.18 with step 0.18 counts. Otherwise any positive Rest counts. A null Rest makes
        /// both comparisons false, so the product reads as out of stock.
        /// </summary>
        public bool IsInStock => _minQuantityStep > 0 ? Rest >= _minQuantityStep : Rest > _minQuantityStep;
        public UnitEntity UnitEntity { get; }
        public Badges ProductBadges { get; }

        public bool IsEkd { get; }
        public bool IsAut { get; }

        private void SetMinQuantityStep ()
        {
            _minQuantityStep = UnitEntity.GetMinQuantityStep();
        }
    }
}
