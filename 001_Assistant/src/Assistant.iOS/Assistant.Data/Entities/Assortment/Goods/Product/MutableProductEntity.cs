/*
 * Wraps a product as a line whose quantity and price can change, raising MvvmCross
 * property-changed notifications plus a ProductPropertiesChanged event. The constructor fixes a
 * minimum quantity step from the unit's good flag unless one is passed. It then clamps the
 * starting quantity through ValidateQuantity and derives the +/- step. Other product details read
 * straight through to the wrapped product, which UpdateProductProperties can replace.
 */
using System;
using System.Collections.Generic;
using Assistant.Data.Entities.Documents.Sales;
using Assistant.Data.Enums;
using Assistant.Extensions;
using Assistant.ViewModel.Product.Validation;
using MvvmCross.ViewModels;

namespace Assistant.Data.Entities.Assortment.Goods.Product;

public class MutableProductEntity : MvxNotifyPropertyChanged, IMutableProductEntity
{
    public MutableProductEntity (
        IProductEntity productEntity,
        long ndsTypeId,
        decimal ndsValue,
        bool isForRequest,
        decimal quantity = 1,
        long? documentId = null,
        decimal? minQuantityStep = null)
    {
        Product = productEntity;
        Id = Product.ProductId;
        NdsTypeId = ndsTypeId;
        NdsValue = ndsValue;
        IsForRequest = isForRequest;
        ProductBadges = productEntity.ProductBadges;

        // The minimum step must exist before SetQuantity, because ValidateQuantity clamps against
        // it. SetQuantityStep reads UnitEntity, which comes from Product assigned above.
        if (!minQuantityStep.HasValue)
            SetMinQuantityStep();
        else
            _minQuantityStep = minQuantityStep.Value;

        SetQuantity(quantity);
        SetQuantityStep();

        SetPrice(Product.Price);

        DocumentId = documentId;
    }

    public long Id { get; }

    public long ProductId => Product.ProductId;

    public GoodType GoodType => Product.GoodType;

    #region IMutableProductEntity impl

    public long? DocumentId { get; }
    /// <summary>
    /// True exactly when no document id was given at construction.
    /// </summary>
    public bool IsInCart => DocumentId == null;

    #endregion

    private void SetMinQuantityStep()
    {
        // Tile gives PackFactor / PackQuantity, so 1.44 / 8 = 0.18. Weight uses PackQuantity, and
        // Laminate and Pieces use 1. Any other flag gives 0, which ValidateQuantity treats as
        // having no step.
        _minQuantityStep = Product.UnitEntity.GoodFlag switch
        {
            GoodFlag.Tile    => Product.UnitEntity.PackFactor / Product.UnitEntity.PackQuantity,
            GoodFlag.Weight  => Product.UnitEntity.PackQuantity,
            GoodFlag.Laminate => 1,
            GoodFlag.Pieces  => 1,
            _                => 0
        };
    }

    private void SetQuantityStep()
    {
        // Integer and unflagged units step by 1; all others step by the unit's PackFactor.
        QuantityStep = UnitEntity.IsInteger || UnitEntity.GoodFlag == GoodFlag.None
            ? decimal.One
            : UnitEntity.PackFactor;
    }

    public long NdsTypeId { get; private set; }
    public decimal NdsValue { get; private set; }
    public bool IsForRequest { get; private set; }

    public IProductEntity Product { get; private set; }

    #region ProductEntity

    public string Name => Product.Name;


    private decimal? _price;

    public decimal? Price
    {
        get => _price;
        private set
        {
            // SetProperty returns false when the value is unchanged, so ProductPropertiesChanged
            // fires only on a real change, after the property notification.
            if (!SetProperty(ref _price, value))
                return;

            ProductPropertiesChanged?.Invoke(this, System.EventArgs.Empty);
        }
    }

    public decimal? OldPrice => Product.OldPrice;

    public string BarCode => Product.BarCode;
    public string VendorCode => Product.VendorCode;

    private decimal _quantity;

    public decimal Quantity
    {
        get => _quantity;
        private set
        {
            if (!SetProperty(ref _quantity, value))
                return;

            ProductPropertiesChanged?.Invoke(this, System.EventArgs.Empty);
        }
    }

    public decimal? Rest => Product.Rest;

    public UnitEntity UnitEntity => Product.UnitEntity;

    public string PreviewPicture => Product.PreviewPicture;
    public string BrandImageUrl => Product.BrandImageUrl;
    public string DetailText => Product.DetailText;
    public IList<string> ImagePaths => Product.ImagePaths;
    public IList<DisplayPropertiesEntity> Properties => Product.Properties;
    public bool IsInStock => Product.IsInStock;
    public bool IsRestsIgnored => Product.IsRestsIgnored;

    public decimal QuantityStep { get; private set; }
    public Badges ProductBadges { get; }

    public bool IsEkd => Product.IsEkd;

    public bool IsAut => Product.IsAut;
    #endregion

    /// <summary>
    /// Replaces the tax and request settings without raising any change notification.
    /// </summary>
    public void SetTradeProperties (long ndsTypeId, decimal ndsValue, bool isForRequest)
    {
        NdsTypeId = ndsTypeId;
        NdsValue = ndsValue;
        IsForRequest = isForRequest;
    }

    public void SetPrice (decimal? price)
    {
        Price = price;
    }

    public void SetQuantity (decimal quantity)
    {
        Quantity = ValidateQuantity(quantity);
    }

    public virtual decimal ValidateQuantity (decimal quantity)
    {
        // Normalises the input with Round(8) before any comparison.
        quantity = quantity.Round(8);

        // With rests ignored or no stock there is no rest cap. A positive quantity is kept, passed
        // through TruncateIfInteger. Zero or negative input falls back to the minimum step, or to
        // 1 when the step is 0.
        if (IsRestsIgnored || !IsInStock)
            return quantity > 0
                ? quantity.TruncateIfInteger(Product.UnitEntity.IsInteger)
                : _minQuantityStep == 0
                    ? 1
                    : _minQuantityStep;

        // A request below the step is raised to it, so 0.1 with a step of 0.18 becomes 0.18.
        if (quantity < _minQuantityStep)
            return _minQuantityStep.Round(8).TruncateIfInteger(Product.UnitEntity.IsInteger);

        // With no step, zero stays zero. Past this point an in-stock request above Rest is cut to
        // the largest whole multiple of the step within Rest. For example, Rest 1.0 with step 0.18
        // gives 5 × 0.18 = 0.9, and with no step the result is Rest itself.
        if (quantity == _minQuantityStep && _minQuantityStep == 0)
            return 0;

        // Если количество, которое хотим ввести, превышает остаток
        if (Product.IsInStock && quantity > Rest)
            return _minQuantityStep == 0
                ? Rest ?? 0
                : ((int)(Rest / _minQuantityStep) * _minQuantityStep).Round(8).TruncateIfInteger(Product.UnitEntity.IsInteger);

        // With no step, any quantity that passed the rest check is kept apart from integer
        // truncation.
        if (_minQuantityStep == 0)
            return quantity == 0
                ? QuantityStep
                : quantity.TruncateIfInteger(Product.UnitEntity.IsInteger);

        // Rounds down to a whole multiple of the step: 1.0 / 0.18 = 5.55 truncates to 5, giving
        // 0.9.
        var actualQuantity = ((int)(quantity / _minQuantityStep) * _minQuantityStep).Round(8);
        return actualQuantity.TruncateIfInteger(Product.UnitEntity.IsInteger);
    }

    /// <summary>
    /// Swaps the wrapped product and re-raises notifications for all properties, since the
    /// read-through values may now differ. Price, Quantity and both steps keep their current
    /// values.
    /// </summary>
    public void UpdateProductProperties (ProductEntity entity)
    {
        Product = entity;

        RaiseAllPropertiesChanged();
        ProductPropertiesChanged?.Invoke(this, System.EventArgs.Empty);
    }

    public decimal GetQuantityStepByAction (QuantityAction action)
    {
        return GetQuantityStepByAction(Quantity, action);
    }

    /// <summary>
    /// For unflagged non-integer units the step realigns the quantity to whole numbers. With
    /// QuantityStep 1 and quantity 2.3, Plus returns 0.7 and Minus returns -0.3, and at 2.0 Minus
    /// returns -1. Other units return QuantityStep, negated for Minus.
    /// </summary>
    public decimal GetQuantityStepByAction (decimal quantity, QuantityAction action)
    {
        var resultStep = QuantityStep;

        // Для BPA меняем шаг при достижении кол-ва равного пакету
        if (UnitEntity.GoodFlag == GoodFlag.None
            && !UnitEntity.IsInteger)
        {
            var packFactorRemain = quantity % 1;
            resultStep = action == QuantityAction.Plus
                ? QuantityStep - packFactorRemain
                : packFactorRemain == 0 ? QuantityStep : packFactorRemain;
        }

        return action == QuantityAction.Plus ? resultStep : -resultStep;
    }

    public event EventHandler ProductPropertiesChanged;

    /// <summary>
    /// Minimum quantity step that ValidateQuantity uses; 0 means there is no step. It is set only
    /// during construction.
    /// </summary>
    private decimal _minQuantityStep;
}
