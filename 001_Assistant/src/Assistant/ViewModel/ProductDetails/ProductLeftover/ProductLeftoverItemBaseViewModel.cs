/*
 * Formats one market's stock leftover for a product row: rest, reserved and defect amounts, a
 * priced label with currency and unit, and the market name with its hypermarket prefix stripped.
 */
using System;
using Assistant.Data.Entities.Assortment.Goods;
using Assistant.Extensions;
using Assistant.Resources;
using RENRILIO.Localization.Facades;
using RENRILIO.Localization.ViewModels;

namespace Assistant.ViewModel.ProductDetails.ProductLeftover;

public class ProductLeftoverItemBaseViewModel : MvxLocalizableItemViewModel
{
    private readonly ProductLeftoverEntity _productLeftoverEntity;
    private readonly string _unitsName;
    /// <summary>
    /// Read once when the row is created, so the name trimming uses the resource value at that
    /// moment.
    /// </summary>
    private readonly string _hypermarketPrefix = Strings.HypermarketText;


	protected ProductLeftoverItemBaseViewModel(ProductLeftoverEntity productLeftoverEntity, string unitsName, ILocalizationFacade localizationFacade) : base(localizationFacade)
	{
		_productLeftoverEntity = productLeftoverEntity;
		_unitsName = unitsName;
    }

	public long MarketId => _productLeftoverEntity.MarketId;

    public string Prefix => _productLeftoverEntity.Prefix;

    public string MarketName => GetTrimmedMarketName(_productLeftoverEntity.MarketName);

    public decimal Rest => GetValue(_productLeftoverEntity.Rest);

    public decimal Reserved => GetValue(_productLeftoverEntity.Reserved);

    public decimal Defect => GetValue(_productLeftoverEntity.Defect);

    /// <summary>
    /// Null when the entity has no price. Otherwise the formatted price is followed by currency and
    /// unit inside percent markers.
    /// </summary>
    public string Price =>
			      _productLeftoverEntity.Price.HasValue
				      ? $"{_productLeftoverEntity.Price?.ToPriceFormattedString()} %{Strings.CurrencyUahText}/{_unitsName}%"
				      : null;

	private decimal GetValue(decimal value)
	{
		return !value.IsInteger() ? value.Round() : Math.Round(value);
	}

	private string GetTrimmedMarketName(string marketName)
	{
		// The match ignores case. Replace removes every occurrence of the prefix, not just the
		// leading one, and leading commas and spaces are then trimmed, so with prefix P the name
		// "P, North" becomes "North".
		if (marketName.StartsWith(_hypermarketPrefix, StringComparison.InvariantCultureIgnoreCase))
		{
			marketName = marketName.Replace(_hypermarketPrefix, string.Empty, StringComparison.InvariantCultureIgnoreCase);
			marketName = marketName.TrimStart(',', ' ');
		}

		return marketName;
	}
}
