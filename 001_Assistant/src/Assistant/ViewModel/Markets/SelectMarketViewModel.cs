/*
 * Lets the user pick a market from a searchable list and saves the choice. InitializeAsync fetches
 * markets, using the device location when permission allows and no coordinates otherwise. It wraps
 * each market in a MarketItemViewModel, puts the user's current market first and preselects it.
 * Changing SearchQuery filters the full list by name, address or code. Setting
 * SelectedMarketItemViewModel updates the items' IsSelected flags and re-evaluates
 * SaveMarketCommand. Saving either closes with no result when the choice is unchanged, or stores
 * the new market id, publishes MarketChangedMessage and closes with the chosen entity.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading.Tasks;
using Assistant.Collections;
using Assistant.Data.Entities.User;
using Assistant.EventArgs;
using Assistant.Exceptions;
using Assistant.Managers;
using Assistant.Messages;
using Assistant.ViewModel.Abstract;
using RENRILIO.Commands;
using RENRILIO.DeviceServices.Managers;
using RENRILIO.Extensions;
using RENRILIO.ViewModel;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices.Sensors;

namespace Assistant.ViewModel.Markets;

public class SelectMarketViewModel : PageViewModel<SelectMarketEventArgs, MarketEntity>
{
    private readonly IMarketManager _marketManager;
    private readonly IUserContext _userContext;
    private readonly IOnUiThreadRunner _onUiThreadRunner;
    
    private MarketItemViewModel? _selectedMarketItemViewModel;
    private SafeObservableCollection<MarketItemViewModel>? _marketItemsCollection;
    private IImmutableList<MarketItemViewModel>? _allMarketItemsList;
    private string? _searchQuery;
    private UserEntity? _userEntity;
    private bool _isBackEnabled;
    /// <summary>
    /// Set after a fresh location fix so later fetches reuse the last known location. Cleared on
    /// any failure or null location, so the next fetch asks for a fresh fix again.
    /// </summary>
    private bool _isCurrentPositionCached;
    
    public SelectMarketViewModel(IMarketManager marketManager, IUserContext userContext, IOnUiThreadRunner onUiThreadRunner)
    {
        _marketManager = marketManager;
        _userContext = userContext;
        _onUiThreadRunner = onUiThreadRunner;

        FilterMarketsCommand = new SafeCommand<string?>(OnFilterMarkets);
        SelectMarketCommand = new SafeCommand<MarketItemViewModel?>(OnMarketSelected, CanSelectMarket);
        SaveMarketCommand = new SafeAsyncCommand(SaveMarketAsync, CanSaveMarket);
    }

    public SafeObservableCollection<MarketItemViewModel>? MarketItemsCollection
    {
        get => _marketItemsCollection;
        set => SetProperty(ref _marketItemsCollection, value);
    }

    public MarketItemViewModel? SelectedMarketItemViewModel
    {
        get => _selectedMarketItemViewModel;
        set
        {
            if (SetProperty(ref _selectedMarketItemViewModel, value))
            {
                OnMarketItemViewModelSelected(_selectedMarketItemViewModel);
            }
        }
    }

    public string? SearchQuery
    {
        get => _searchQuery;
        set
        {
            if (SetProperty(ref _searchQuery, value))
            {
                // The filter runs again on every change of the query, so each keystroke rebuilds
                // the visible list.
                FilterMarketsCommand.Execute(_searchQuery);
            }
        }
    }

    public bool IsBackEnabled
    {
        get => _isBackEnabled;
        private set => SetProperty(ref _isBackEnabled, value);
    }

    public ISafeCommand<MarketItemViewModel?> SelectMarketCommand { get; }

    public ISafeCommand<string?> FilterMarketsCommand { get; }

    public ISafeAsyncCommand SaveMarketCommand { get; }

    public override void Prepare(SelectMarketEventArgs parameter)
    {
        _userEntity = parameter.UserEntity;
    }

    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();
        // Going back is allowed only when the user already has a market id.
        IsBackEnabled = _userEntity?.MarketId is not null;
        // The collection must exist before the selection is set, because selecting enumerates
        // MarketItemsCollection.
        await InitializeMarketItemsCollectionAsync();
        SetSelectedMarketItemViewModel();
    }

    private void OnFilterMarkets(string? searchQuery)
    {
        // The query is trimmed so that leading or trailing spaces do not affect matching.
        string? trimmedSearchQuery = searchQuery!.Trim();
        // The selection is cleared before the visible list changes, so a filtered-out market is
        // not left selected and Save stays unavailable until a new pick.
        SelectedMarketItemViewModel = null;
        
        if (trimmedSearchQuery.IsNotEmpty())
        {
            // Case-insensitive substring match on name, address or code, skipping empty fields.
            // For example, "cen" matches a market named "Central".
            var filteredMarkets = _allMarketItemsList!.Where(
                market => (market.Name.IsNotEmpty() && market.Name.Contains(trimmedSearchQuery!, System.StringComparison.InvariantCultureIgnoreCase))
                    || (market.Address.IsNotEmpty() && market.Address.Contains(trimmedSearchQuery!, System.StringComparison.InvariantCultureIgnoreCase))
                    || (market.Code.IsNotEmpty() && market.Code.Contains(trimmedSearchQuery!, System.StringComparison.InvariantCultureIgnoreCase)));
            
            MarketItemsCollection!.ReplaceWith(filteredMarkets);
        }
        else
        {
            // An empty or whitespace-only query restores the full list in its original order.
            MarketItemsCollection!.ReplaceWith(_allMarketItemsList!);
        }
    }
    
    private void OnMarketSelected(MarketItemViewModel? market)
    {
        SelectedMarketItemViewModel = market;
    }
    
    private bool CanSelectMarket(MarketItemViewModel? market)
    {
        // Only items currently shown in the filtered collection can be selected.
        return market is not null && MarketItemsCollection!.Contains(market);
    }
    
    private bool CanSaveMarket()
    {
        return SelectedMarketItemViewModel is not null;
    }

    private async Task SaveMarketAsync()
    {
        // Picking the market the user already has closes with a null result, without saving or
        // publishing.
        if (SelectedMarketItemViewModel?.Id == _userEntity?.MarketEntity?.Id)
        {
            await NavigationManager.CloseAsync(this, default(MarketEntity));
        }
        else
        {
            await _userContext.UpdateMarketAndDeviceIdAsync(SelectedMarketItemViewModel!.Id);
            // The message carries the user's previous market id (null if none), the new id and the
            // new name.
            var message = new MarketChangedMessage(this, _userEntity?.MarketId, SelectedMarketItemViewModel.Id, SelectedMarketItemViewModel.Name);
            Messenger!.Publish(message);
            await NavigationManager.CloseAsync(this, SelectedMarketItemViewModel.Entity);
        }
    }

    private void OnMarketItemViewModelSelected(MarketItemViewModel? selectedMarketItemViewModel)
    {
        // Items are matched by Id, and a null selection clears the flag on every visible item.
        foreach (var marketItemViewModel in MarketItemsCollection!)
        {
            marketItemViewModel.IsSelected = marketItemViewModel.Id == selectedMarketItemViewModel?.Id;
        }

        SaveMarketCommand.RaiseCanExecuteChanged();
    }
    
    private async Task<IList<MarketEntity>> GetMarketsAsync()
    {
        try
        {
            // Both the permission check and the request run through the UI-thread runner.
            var locationPermissionsStatus = await _onUiThreadRunner.RunAsync(async () => await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>());
            var isPermissionsGranted = locationPermissionsStatus is PermissionStatus.Granted or PermissionStatus.Limited;
            
            // A request is made when permission is missing and also when the platform says a
            // rationale should be shown. A Limited status counts as granted.
            if (!isPermissionsGranted
                || Permissions.ShouldShowRationale<Permissions.LocationWhenInUse>())
            {
                await Task.Delay(100);

                locationPermissionsStatus =
                    await _onUiThreadRunner.RunAsync(
                        async () => await Permissions.RequestAsync<Permissions.LocationWhenInUse>());

                await Task.Delay(100);
                
                isPermissionsGranted = locationPermissionsStatus is PermissionStatus.Granted or PermissionStatus.Limited;
            }

            if (isPermissionsGranted)
            {
                Location? location;

                if (_isCurrentPositionCached)
                {
                    location = await Geolocation.GetLastKnownLocationAsync();
                }
                else
                {
                    // A fresh fix is asked for with high accuracy and a 10 second timeout.
                    location = await Geolocation.GetLocationAsync(new GeolocationRequest(
                        GeolocationAccuracy.High,
                        System.TimeSpan.FromSeconds(10))
                        {
                            RequestFullAccuracy = true,
                        }
                    );

                    _isCurrentPositionCached = true;
                }

                if (location is not null)
                {
                    return await _marketManager.GetMarketsAsync(location.Longitude, location.Latitude);
                }
                else
                {
                    // With no location found, the cache flag is cleared and execution falls
                    // through to the fetch without coordinates.
                    _isCurrentPositionCached = false;
                }
            }
        }
        catch (GeolocationDisabledException e)
        {
            // Location errors are handled here and then swallowed, so the method still returns a
            // list.
            e.Handle();
            _isCurrentPositionCached = false;
        }
        catch (System.Exception e)
        {
            e.Handle();
            _isCurrentPositionCached = false;
        }
        
        // This fallback runs whenever permission is denied, no location is found or the lookup
        // throws. Exceptions from this call itself are not caught here.
        return await _marketManager.GetMarketsAsync(null!, null!);
    }

    private async Task InitializeMarketItemsCollectionAsync()
    {
        var markets = await GetMarketsAsync();
        // Ordering by descending bool puts the user's current market (true) first. LINQ ordering
        // is stable, so the other markets keep the manager's order.
        _allMarketItemsList = markets
            .Select(m => new MarketItemViewModel(m))
            .OrderByDescending(m => m.Id == _userEntity?.MarketId)
            .ToImmutableList();

        MarketItemsCollection = new SafeObservableCollection<MarketItemViewModel>(_allMarketItemsList);
    }

    private void SetSelectedMarketItemViewModel()
    {
        // No item is preselected when the user has no market or their market is not in the list.
        var selectedMarketItemViewModel = MarketItemsCollection!.FirstOrDefault(i => i.Id == _userEntity?.MarketId);
        SelectedMarketItemViewModel = selectedMarketItemViewModel;
    }
}
