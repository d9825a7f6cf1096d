/*
 * Wraps a MarketEntity for a list row. Its fields are copied once at construction and the optional
 * distance is formatted for display. The owning list sets the bindable IsSelected flag.
 */
using Assistant.Data.Entities.User;
using Assistant.Resources;
using RENRILIO.Extensions;
using RENRILIO.ViewModel;

namespace Assistant.ViewModel.Markets;

public class MarketItemViewModel : MvxItemViewModel, Abstract.ISelectableItemViewModel
{
    private bool _isSelected;

    public MarketItemViewModel(MarketEntity marketEntity)
    {
        Entity = marketEntity;
        
        Id = marketEntity.Id;
        Code = marketEntity.Code;
        Name = marketEntity.Name;
        Address = marketEntity.Address;
        // DistanceInKilometers stays null when the entity has no distance, so views should check
        // IsDistanceAvailable before showing it.
        IsDistanceAvailable = marketEntity.DistanceToUserLocation.HasValue;
        if (IsDistanceAvailable)
        {
            DistanceInKilometers = GetDistanceInKilometersDisplayValue(marketEntity.DistanceToUserLocation!.Value);
        }
    }

    public long Id { get; }
    
    public string? Code { get; }

    public string? Name { get; }

    public string? Address { get; }

    public bool IsDistanceAvailable { get; }
    
    public string? DistanceInKilometers { get; }

    public MarketEntity Entity { get; }

    public bool IsSelected
    {
        get => _isSelected;
        set => SetProperty(ref _isSelected, value);
    }
    
    private static string GetDistanceInKilometersDisplayValue(double distanceToUserLocation)
    {
        // The distance is divided by 1000 and formatted with two decimals, and then the localized
        // unit text is appended. For example, 1534 becomes "1.53" plus that text, with the decimal
        // separator taken from the current culture.
        var distanceInKilometersNumber = distanceToUserLocation / 1_000d;
        
        return $"{distanceInKilometersNumber:0.00}{Strings.DistanceInKilometersText}";
    }
}
