/*
 * Lets the user search delivery cities and pick one, handing the chosen item back when the page
 * closes. Prepare takes the current city id and optional polygon settlement ids from the section
 * property. The SearchController then calls FetchCitiesAsync, which queries
 * ITransportServicesManager and rebuilds Items. SelectCityCommand closes the page with the tapped
 * item. Prepare should run before any search, because both stored values feed every query and
 * item.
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

public class TransportDocumentsSelectCityViewModel : PageViewModel<Assistant.Data.Entities.Documents.Services.Metadata.SectionPropertyEntity, CityItemViewModel>
{
    private readonly ITransportServicesManager _transportServicesManager;
    
    /// <summary>
    /// Comes from the property's current value; each fetched city whose Id equals it is built with
    /// the flag argument set to true.
    /// </summary>
    private string? _selectedCityId;
    /// <summary>
    /// Passed unchanged to every city query; stays null when the property has no Parameters.
    /// </summary>
    private string[]? _polygonSettlementIds;
    
    public TransportDocumentsSelectCityViewModel(ITransportServicesManager transportServicesManager)
    {
        _transportServicesManager = transportServicesManager;
        Items = new SafeObservableCollection<CityItemViewModel>();
        SelectCityCommand = new SafeAsyncCommand<CityItemViewModel>(OnItemSelected);

        SearchController = new SearchController(2, FetchCitiesAsync);
    }
    
    public SearchController SearchController { get; }
    public SafeObservableCollection<CityItemViewModel> Items { get; }
    public ISafeAsyncCommand<CityItemViewModel> SelectCityCommand { get; }

    public override void Prepare(Assistant.Data.Entities.Documents.Services.Metadata.SectionPropertyEntity parameter)
    {
        _selectedCityId = parameter.Value?.ToString();
        _polygonSettlementIds = parameter.Parameters?.PolygonSettlementIds;
    }

    private async Task FetchCitiesAsync(string search, CancellationToken cancellationToken)
    {
        // When the filter does not apply, the list is emptied instead of queried and
        // ViewModelState is left as it was.
        if (!SearchController.IsFilterApplicable)
        {
            await Items.ClearAsync();
            return;
        }
        
        ViewModelState = ViewModelState.Loading;
        try
        {
            List<Data.Entities.Documents.Services.Delivery.CityEntity> cities = await _transportServicesManager.GetDeliveryCitiesAsync(SearchController.SearchString, _polygonSettlementIds);
            // A cancelled call returns here without touching Items, and the finally block then
            // also skips setting Loaded.
            if (cancellationToken.IsCancellationRequested)
                return;
            // Checked again because the filter may have stopped applying during the await; the
            // fetched cities are then dropped rather than shown.
            if (!SearchController.IsFilterApplicable)
            {
                await Items.ClearAsync();
                return;
            }
            
            await Items.ReplaceWithAsync(cities.Select(c =>
            {
                CityItemViewModel cityItemVm = new(c, c.Id == _selectedCityId);
                cityItemVm.HighlightSearchQuery(SearchController.SearchString);

                return cityItemVm;
            }));
        }
        finally
        {
            if (!cancellationToken.IsCancellationRequested)
                ViewModelState = ViewModelState.Loaded;
        }
    }

    private async Task OnItemSelected(CityItemViewModel itemViewModel)
    {
        // Closes this page through NavigationManager, passing the tapped item along as its result.
        await NavigationManager.CloseAsync(this, itemViewModel);
    }
}
