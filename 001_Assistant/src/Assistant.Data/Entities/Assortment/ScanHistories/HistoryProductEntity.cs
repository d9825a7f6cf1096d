/*
 * Wraps a mapped ProductEntity together with scan-history data, so one product can be bound in
 * MvvmCross views and used through the trade, updatable and product interfaces. Three constructors
 * build it from different scan or history DTOs. Each maps the product with MutableProductMapper,
 * copies the rests-ignored flag, uses defaults for trade values when TradeProperties is missing,
 * and copies department names from MarketProperties. Most display properties read Product on every
 * access, so replacing Product through UpdateProductProperties changes them together. History id,
 * creation date, the rests flag and department data stay as they were set at construction.
 */
using System;
using Assistant.Data.Dtos.Assortment.Goods;
using Assistant.Data.Dtos.Assortment.ScanHistories;
using Assistant.Data.Dtos.Scanner;
using Assistant.Data.Entities.Assortment.Goods;
using Assistant.Data.Entities.Assortment.Goods.Product;
using Assistant.Data.Entities.Documents.Sales;
using Assistant.Data.Enums;
using Assistant.Mappers;
using MvvmCross.ViewModels;

namespace Assistant.Data.Entities.Assortment.ScanHistories
{
    public class HistoryProductEntity : MvxNotifyPropertyChanged, ITradeProductEntity, IUpdatableProductEntity, IProductEntity
    {
        public HistoryProductEntity(FullHistoryProductDto fullHistoryProductDto)
        {
            HistoryId = fullHistoryProductDto.Id;
            DateOfCreation = fullHistoryProductDto.DateOfCreation;
            Product = MutableProductMapper.Map(fullHistoryProductDto.ScanResult);
            IsRestsIgnored = fullHistoryProductDto.ScanResult.Product.DoNotControlRests;
            // When TradeProperties is null the defaults are NdsTypeId 0, NdsValue 0 and
            // IsForRequest true, the same fallbacks the other two constructors use.
            SetTradeProperties(
                fullHistoryProductDto.ScanResult.TradeProperties?.NdsTypeId ?? 0,
                fullHistoryProductDto.ScanResult.TradeProperties?.NdsValue ?? 0M,
                fullHistoryProductDto.ScanResult.TradeProperties?.IsForRequest ?? true);
            SetDepartmentProperties(fullHistoryProductDto.ScanResult.MarketProperties);
        }
        
        public HistoryProductEntity(HistoryProductPropertiesDto historyProductDto)
        {
            // Without a ScanHistory, HistoryId stays 0 and DateOfCreation stays
            // default(DateTimeOffset).
            if (historyProductDto?.ScanHistory != null)
            {
                HistoryId = historyProductDto.ScanHistory.HistoryId;
                DateOfCreation = historyProductDto.ScanHistory.DateOfCreation;
            }

            Product = MutableProductMapper.Map(historyProductDto);
            IsRestsIgnored = historyProductDto.Product.DoNotControlRests;
            var ndsTypeId = NdsTypeId = historyProductDto.TradeProperties?.NdsTypeId ?? 0;
            var ndsValue = NdsValue = historyProductDto.TradeProperties?.NdsValue ?? 0M;
            SetTradeProperties(
                ndsTypeId,
                ndsValue,
                historyProductDto.TradeProperties?.IsForRequest ?? true);
            SetDepartmentProperties(historyProductDto.MarketProperties);
        }
        
        public HistoryProductEntity(GoodScanOutputDto goodScanOutputDto)
        {
            if (goodScanOutputDto != null)
            {
                // HistoryId and a creation date are set only when the scan returned a history id.
                // The date comes from DateTimeOffset.Now at construction, not from the DTO.
                if (goodScanOutputDto.ScanHistoryId.HasValue)
                {
                    HistoryId = goodScanOutputDto.ScanHistoryId.Value;
                    DateOfCreation = DateTimeOffset.Now;
                }
            }
            Product = MutableProductMapper.Map(goodScanOutputDto.GoodFromMarket);
            IsRestsIgnored = goodScanOutputDto.GoodFromMarket.Product.DoNotControlRests;
            var ndsTypeId = NdsTypeId = goodScanOutputDto.GoodFromMarket.TradeProperties?.NdsTypeId ?? 0;
            var ndsValue = NdsValue = goodScanOutputDto.GoodFromMarket.TradeProperties?.NdsValue ?? 0M;
            SetTradeProperties(
                ndsTypeId,
                ndsValue,
                goodScanOutputDto.GoodFromMarket.TradeProperties?.IsForRequest ?? true);
            SetDepartmentProperties(goodScanOutputDto.GoodFromMarket.MarketProperties);
        }

        public event EventHandler ProductPropertiesChanged;

        public long HistoryId { get; }

        /// <summary>
        /// Forwarded properties read through Product on each access, so after
        /// UpdateProductProperties they return the new entity's values.
        /// </summary>
        public long ProductId => Product.ProductId;
        
        public GoodType GoodType => Product.GoodType;

        /// <summary>
        /// Only UpdateProductProperties replaces this after construction.
        /// </summary>
        public ProductEntity Product { get; private set; }

        public string Name => Product.Name;

        public decimal? Price => Product.Price;
        
        public decimal? OldPrice => Product.OldPrice;

        public string BarCode => Product.BarCode;

        public string VendorCode => Product.VendorCode;

        public long NdsTypeId { get; private set; }
        
        public decimal NdsValue { get; private set; }
        
        public bool IsForRequest { get; private set; }
        
        public decimal? Rest => Product.Rest;

        public UnitEntity UnitEntity => Product.UnitEntity;

        public string PreviewPicture => Product.PreviewPicture;

        public string BrandImageUrl => Product.BrandImageUrl;

        public string DetailText => Product.DetailText;

        public System.Collections.Generic.IList<string> ImagePaths => Product.ImagePaths;

        public System.Collections.Generic.IList<DisplayPropertiesEntity> Properties => Product.Properties;
        
        public bool IsInStock => Product.IsInStock;
        
        public DateTimeOffset DateOfCreation { get; }
        
        /// <summary>
        /// Fixed at construction from the DTO's DoNotControlRests and not refreshed when Product is
        /// replaced.
        /// </summary>
        public bool IsRestsIgnored { get; }

        public Badges ProductBadges => Product.ProductBadges;
        public bool IsEkd => Product.IsEkd;
        public bool IsAut => Product.IsAut;
        public string DepartmentCode { get; private set; }
        public string DepartmentName { get; private set; }
        public string SubDepartmentName { get; private set; }

        /// <summary>
        /// Swaps in the new product, then raises PropertyChanged for every property so bindings
        /// re-read the forwarded values. Only after that does it fire ProductPropertiesChanged, so
        /// subscribers already see the new Product.
        /// </summary>
        public void UpdateProductProperties(ProductEntity entity)
        {
            Product = entity;
            RaiseAllPropertiesChanged();
            ProductPropertiesChanged?.Invoke(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// Public setter for the three trade values. It raises no property-change notification, so
        /// bound views are not refreshed by this call alone.
        /// </summary>
        public void SetTradeProperties(long ndsTypeId, decimal ndsValue, bool isForRequest)
        {
            NdsTypeId = ndsTypeId;
            NdsValue = ndsValue;
            IsForRequest = isForRequest;
        }

        /// <summary>
        /// Each constructor calls this once, and nothing else in the class changes these three
        /// values.
        /// </summary>
        private void SetDepartmentProperties(MarketPropertiesDto marketPropertiesDto)
        {
            DepartmentCode = marketPropertiesDto.DepartmentCode;
            DepartmentName = marketPropertiesDto.DepartmentName;
            SubDepartmentName = marketPropertiesDto.SubDepartmentName;
        }
    }
}
