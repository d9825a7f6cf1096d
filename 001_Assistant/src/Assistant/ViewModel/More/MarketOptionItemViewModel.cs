/*
 * Option item that adds a market string to the base option data. The getter turns a null market
 * into an empty string, and the setter goes through SetProperty.
 */
using Assistant.Data.Application.OptionTypes;
using RENRILIO.Localization.Facades;

namespace Assistant.ViewModel.More;

public class MarketOptionItemViewModel : OptionItemViewModel
{
    private string _market;

    public MarketOptionItemViewModel(ILocalizationFacade localizationFacade, OptionTypeItem optionTypeItem, string market) 
        : base(localizationFacade, optionTypeItem)
    {
        _market = market;
    }

    public string Market
    {
        get => _market ?? string.Empty;
        set => SetProperty(ref _market, value);
    }
}
