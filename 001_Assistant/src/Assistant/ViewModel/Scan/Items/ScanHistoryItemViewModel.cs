/*
 * Presents one scanned product in the scan history. It covers title, image, price, vendor code,
 * stock and weight text, badges, and whether it can be added to the cart. Most properties read the
 * entity through null checks, so a row built only from an id and title shows empty values.
 */
using System.Globalization;
using Assistant.Collections;
using Assistant.Data.Entities;
using Assistant.Data.Entities.Assortment.ScanHistories;
using Assistant.Data.Enums;
using Assistant.Extensions;
using Assistant.Resources;
using Assistant.ViewModel.Abstract;
using RENRILIO.Localization.Facades;
using RENRILIO.Localization.ViewModels;

namespace Assistant.ViewModel.Scan.Items;

public class ScanHistoryItemViewModel : MvxLocalizableItemViewModel, IScanHistoryItemViewModel, IObservableItemViewModel
{
    private readonly HistoryProductEntity _entity;
    private readonly bool _canAddToCartByPermission;

    /// <summary>
    /// This constructor leaves the entity null and ProductBadges unassigned; only the entity
    /// constructor fills them.
    /// </summary>
    public ScanHistoryItemViewModel(
        ILocalizationFacade localizationFacade,
        long id,
        string deleteTitle) : base(localizationFacade)
    {
        Id = id;
        DeleteTitle = deleteTitle;
    }

    /// <summary>
    /// Uses the entity's history id as Id and its name as DeleteTitle, then loads badges converted
    /// for the current localization.
    /// </summary>
    public ScanHistoryItemViewModel(ILocalizationFacade localizationFacade, HistoryProductEntity entity, bool canAddToCartByPermission) : this(localizationFacade, entity.HistoryId, entity.Name)
    {
        _entity = entity;
        _canAddToCartByPermission = canAddToCartByPermission;
        ProductBadges = new SafeObservableCollection<BadgeItemViewModel>();
        ProductBadges.ReplaceWith(entity.ProductBadges.AsEnumerable(localizationFacade));
    }

    public long Id { get; }

    public string DeleteTitle { get; }

    public HistoryProductEntity Entity => _entity;

    public string Title => _entity?.Name;
    public string ImagePath => _entity?.PreviewPicture;
    public decimal? Price => _entity?.Price;
    public string VendorCode => _entity?.VendorCode;

    public string CurrencyPerQuantityType => _entity?.GoodType.ToFormattedCurrencyPerQuantityType(_entity?.UnitEntity);

    public string RestQuantityStringPresentation => GetRestQuantity();

    public string WeightRestQuantityStringPresentation => GetWeightRestQuantity();

    public string OutOfStockStringPresentation => GetOutOfStockString();

    /// <summary>
    /// A null price compares as false, so a row with no price can never be added, whatever the
    /// permission.
    /// </summary>
    public bool CanAddHistoryItemToCart => _canAddToCartByPermission && Price > 0;

    public bool CanRemoveAt => this != null;
    public bool IsInStock => GetIsInStock();
    public bool IsRestsIgnored => _entity?.IsRestsIgnored ?? false;
    public bool IsNotWeight => _entity?.UnitEntity.GoodFlag != GoodFlag.Weight;

    public string ActionTitle => Strings.AddedToCartText + " " + _entity.Name;

    public SafeObservableCollection<BadgeItemViewModel> ProductBadges { get; }

    private bool GetIsInStock()
    {
        if (_entity is null)
        {
            return false;
        }

        // When rests are ignored the product counts as in stock whatever its own stock flag says.
        return _entity.IsRestsIgnored || _entity.IsInStock;
    }

    private string GetOutOfStockString()
    {
        if (_entity is null)
        {
            return string.Empty;
        }

        if (_entity.UnitEntity.GoodFlag == GoodFlag.Weight)
        {
            return string.Empty;
        }

        // Weight goods get no text. A missing rest shows zero formatted for the unit, and a
        // negative rest keeps its raw invariant form.
        if (!_entity.Rest.HasValue)
        {
            return decimal.Zero.ToFormattedString(_entity.UnitEntity.IsInteger) ?? string.Empty;
        }

        return (_entity.Rest.Value < decimal.Zero ? _entity.Rest.Value.ToString(CultureInfo.InvariantCulture) : _entity.Rest.Value.ToFormattedString(_entity.UnitEntity.IsInteger)) ?? string.Empty;
    }

    private string GetRestQuantity()
    {
        // Text is shown only for in-stock, counted, non-weight goods with a known rest; otherwise
        // it is empty.
        if (!GetIsInStock() || _entity?.Rest is null || _entity.IsRestsIgnored || _entity.UnitEntity.GoodFlag == GoodFlag.Weight)
        {
            return string.Empty;
        }

        return _entity.Rest.Value.ToFormattedString();
    }

    private string GetWeightRestQuantity()
    {
        if (_entity is null || _entity.UnitEntity.GoodFlag != GoodFlag.Weight)
        {
            return string.Empty;
        }

        // Weight goods show the weight label followed by the pack quantity instead of a rest.
        return Strings.WeightText + " " + _entity?.UnitEntity.PackQuantity.ToFormattedString();
    }
}
