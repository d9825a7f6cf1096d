/*
 * Shows a paginated, searchable list of agents and hands the one the user taps back to the caller
 * awaiting the navigation. Prepare stores the previously chosen agent id and the starting search
 * text. Each search runs a full reload, and data is fetched only while the search controller
 * reports the filter as applicable. Each row view model is marked selected when its id matches the
 * stored one, and gets the query highlighted. Tapping a row records it and closes the screen,
 * which completes CloseCompletionSource with its entity. Leaving the view while the result is
 * still pending cancels it instead.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Assistant.Common;
using Assistant.Data.Entities.Documents.Sales;
using Assistant.Facades;
using Assistant.ViewModel.Abstract;
using RENRILIO.Data.Entities;
using RENRILIO.Extensions;
using RENRILIO.ViewModel.Abstract;
using MvvmCross.Base;
using MvvmCross.ViewModels;

namespace Assistant.ViewModel.Documents.Agent;

public class SelectAgentViewModel
    : ChildWithRemovableItemsPaginatedViewModel<AgentEntity, IAgentsFacade, AgentItemViewModel, AgentItemViewModel>,
        IViewModel<(long id, string search), AgentEntity>
{
    private readonly IAgentsFacade _agentsFacade;
    private long _selectedAgentId;
    private AgentItemViewModel _selectedAgentItemViewModel;

    public SelectAgentViewModel(IAgentsFacade agentsFacade) : base(agentsFacade)
    {
        _agentsFacade = agentsFacade;
        CloseCompletionSource = new TaskCompletionSource<AgentEntity>();
        SearchController = new SearchController(SearchAsync);
    }

    public SearchController SearchController { get; }

    public TaskCompletionSource<AgentEntity> CloseCompletionSource { get; }

    public void Prepare((long id, string search) parameter)
    {
        // This id marks the matching row as selected when rows are built, and the search string
        // seeds the first filtered load.
        _selectedAgentId = parameter.id;
        SearchController.SearchString = parameter.search;
    }

    public override void ViewDestroy(bool viewFinishing = true)
    {
        // Only a result that is still pending is cancelled, so a caller awaiting the picker is
        // released when the view finishes without a selection.
        if (viewFinishing && CloseCompletionSource != null &&
            !CloseCompletionSource.Task.IsCompleted && !CloseCompletionSource.Task.IsFaulted)
        {
            CloseCompletionSource.TrySetCanceled();
        }

        base.ViewDestroy(viewFinishing);
    }

    protected override Task CloseAsync()
    {
        // Without a selection no result is set here, and the pending task is left for ViewDestroy
        // to cancel.
        if (_selectedAgentItemViewModel != null)
        {
            CloseCompletionSource?.SetResult(_selectedAgentItemViewModel.Entity);
        }

        return base.CloseAsync();
    }

    private async Task SearchAsync(string arg1, CancellationToken arg2)
    {
        // The query text and the token are not used. The reload reads
        // SearchController.SearchString again through GetPaginatedDataEntityAsync.
        await ReloadCommand.ExecuteAsync();
    }

    protected override async Task<PaginatedDataEntity<AgentEntity>> GetPaginatedDataEntityAsync(int pageIndexToLoad = 0)
    {
        var agents = PaginatedDataEntity<AgentEntity>.Empty();

        // When the filter does not apply, an empty page comes back and the facade is not called.
        if (SearchController.IsFilterApplicable)
        {
            agents = await _agentsFacade.LoadFilteredDataAsync(SearchController.SearchString, pageIndexToLoad);
            // This is checked again after the await because the search text can change during the
            // load. In that case the fetched page is dropped.
            if (!SearchController.IsFilterApplicable)
            {
                return PaginatedDataEntity<AgentEntity>.Empty();
            }
        }

        return agents;
    }

    protected override IList<AgentItemViewModel> GetItemViewModelsCollection(
        IEnumerable<AgentEntity> entities)
    {
        return entities
            .Select(entity =>
            {
                // A row is pre-selected only when its id equals the one given to Prepare.
                var viewModel = new AgentItemViewModel(entity, entity.PotamusAgentId == _selectedAgentId);
                viewModel.HighlightSearchQuery(SearchController.SearchString);

                return viewModel;
            })
            .ToList();
    }

    protected override async Task SelectItemAsync(AgentItemViewModel itemViewModel)
    {
        await base.SelectItemAsync(itemViewModel);

        _selectedAgentItemViewModel = itemViewModel;

        // The closing step runs after the row is recorded, so CloseAsync finds a selection and
        // completes the result with it.
        await CloseCommand.ExecuteAsync();
    }
}
