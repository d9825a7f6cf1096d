/*
 * Presents a product as a price tag entry. Every product property is read live from the wrapped
 * Product, while the chosen print formats are held by this entity. The formats list is built from
 * the constructor's list. UpdateSelectedFormats replaces it as a whole and raises both the usual
 * property change notice and PriceTagPropertiesChanged. A quantity edit inside a format notifies
 * only on that format, not through this entity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assistant.Collections;
using Assistant.Data.Entities.Assortment.Goods;
using Assistant.Data.Enums;
using MvvmCross.ViewModels;

namespace Assistant.Data.Entities.Documents.PriceLabels;

public class MutablePriceTagEntity : MvxNotifyPropertyChanged, IProductEntity, IUpdatablePriceTagEntity
{
    private IList<MutablePriceTagFormatEntity> _selectedFormats;

    public MutablePriceTagEntity(IProductEntity product, long? documentId, IList<MutablePriceTagFormatEntity> selectedFormats)
    {
        Product = product;
        DocumentId = documentId;

        // A null list becomes an empty collection, so SelectedFormats is never null after
        // construction. The caller's list is handed over as a sequence to a new collection rather
        // than stored itself.
        _selectedFormats = new SafeObservableCollection<MutablePriceTagFormatEntity>(
            selectedFormats ?? Enumerable.Empty<MutablePriceTagFormatEntity>());
    }

    public long ProductId => Product.ProductId;

    public GoodType GoodType => Product.GoodType;

    public long? DocumentId { get; }

    public string Name => Product.Name;

    public decimal? Price => Product.Price;

    public decimal? OldPrice => Product.OldPrice;

    public string? BarCode => Product.BarCode;

    public string VendorCode => Product.VendorCode;

    public UnitEntity UnitEntity => Product.UnitEntity;

    public string PreviewPicture => Product.PreviewPicture;

    public decimal? Rest => Product.Rest;

    public bool IsInStock => Product.IsInStock;

    public bool IsRestsIgnored => Product.IsRestsIgnored;

    public string BrandImageUrl => Product.BrandImageUrl;

    public string DetailText => Product.DetailText;

    public IList<string> ImagePaths => Product.ImagePaths;

    public IList<DisplayPropertiesEntity> Properties => Product.Properties;

    public IProductEntity Product { get; }

    public event EventHandler? PriceTagPropertiesChanged;

    public IList<MutablePriceTagFormatEntity> SelectedFormats
    {
        get => _selectedFormats;
        private set
        {
            // SetProperty returns true only when the new reference differs from the stored one,
            // and PriceTagPropertiesChanged is raised after the SelectedFormats change notice.
            if (SetProperty(ref _selectedFormats, value))
            {
                PriceTagPropertiesChanged?.Invoke(this, System.EventArgs.Empty);
            }
        }
    }

    public Badges ProductBadges => Product.ProductBadges;

    public bool IsEkd => Product.IsEkd;

    public bool IsAut => Product.IsAut;

    public void UpdateSelectedFormats(IEnumerable<MutablePriceTagFormatEntity> selectedFormats)
    {
        // Copies the sequence into a new List, so the reference always differs and
        // PriceTagPropertiesChanged fires on every call, even when the contents are identical.
        SelectedFormats = new List<MutablePriceTagFormatEntity>(selectedFormats);
    }
}
