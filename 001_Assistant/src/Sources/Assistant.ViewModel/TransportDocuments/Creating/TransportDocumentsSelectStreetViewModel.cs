/*
 * Lets the user search the streets of one delivery city and pick one, handing the chosen item back
 * on close. Prepare stores the city id and an optional street id from the tuple. The
 * SearchController then calls FetchStreetsAsync, which asks ITransportServicesManager for that
 * city's streets and rebuilds Items. SelectStreetCommand closes the page with the tapped street.
 * The city id is only set in Prepare, so it must run before any search.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;

using RENRILIO.ViewModel;
using RENRILIO.Commands;

using Assistant.Common;
using Assistant.Collections;
using Assistant.Managers;
using Assistant.ViewModel.TransportDocuments.Creating.Items;

namespace Assistant.ViewModel.TransportDocuments.Creating;

public class TransportDocumentsSelectStreetViewModel : PageViewModel<(string CityId, string? ExcludeStreetId), StreetItemViewModel>
{
    private readonly ITransportServicesManager _transportServicesManager;

    /// <summary>
    /// Declared non-null with null!, so a fetch before Prepare would send null as the city id.
    /// </summary>
    private string _selectedCityId = null!;
    /// <summary>
    /// Filled from ExcludeStreetId; a street whose Id equals it gets a true flag when its item is
    /// built, and null matches only a null Id.
    /// </summary>
    private string? _selectedStreetId;

    public TransportDocumentsSelectStreetViewModel(ITransportServicesManager transportServicesManager)
    {
        _transportServicesManager = transportServicesManager;
        Items = new SafeObservableCollection<StreetItemViewModel>();
        SelectStreetCommand = new SafeAsyncCommand<StreetItemViewModel>(OnItemSelected);

        SearchController = new SearchController(2, FetchStreetsAsync);
    }
    
    public SearchController SearchController { get; }
    public SafeObservableCollection<StreetItemViewModel> Items { get; }
    public ISafeAsyncCommand<StreetItemViewModel> SelectStreetCommand { get; }

    public override void Prepare((string CityId, string? ExcludeStreetId) parameter)
    {
        _selectedCityId = parameter.CityId;
        _selectedStreetId = parameter.ExcludeStreetId;
    }

    private async Task FetchStreetsAsync(string search, CancellationToken cancellationToken)
    {
        // An inapplicable filter clears the list without a request and leaves ViewModelState
        // unchanged.
        if (!SearchController.IsFilterApplicable)
        {
            await Items.ClearAsync();
            return;
        }
        
        ViewModelState = ViewModelState.Loading;
        try
        {
            List<Data.Entities.Documents.Services.Delivery.StreetEntity> streets = await _transportServicesManager.GetDeliveryStreetsAsync(_selectedCityId, SearchController.SearchString);
            // If the token was cancelled during the request, the results are discarded and Loaded
            // is not set.
            if (cancellationToken.IsCancellationRequested)
                return;
            // The filter can stop applying while the request runs, so it is tested again before
            // showing results.
            if (!SearchController.IsFilterApplicable)
            {
                await Items.ClearAsync();
                return;
            }
            
            await Items.ReplaceWithAsync(streets.Select(s =>
            {
                StreetItemViewModel streetItemVm = new(s, s.Id == _selectedStreetId);
                streetItemVm.HighlightSearchQuery(SearchController.SearchString);
                
                return streetItemVm;
            }));
        }
        finally
        {
            if (!cancellationToken.IsCancellationRequested)
                ViewModelState = ViewModelState.Loaded;
        }
    }

    private async Task OnItemSelected(StreetItemViewModel itemViewModel)
    {
        // Closes the page and returns the tapped street item as the navigation result.
        await NavigationManager.CloseAsync(this, itemViewModel);
    }
}
