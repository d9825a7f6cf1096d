/*
 * Lets the user pick one colleague from a list loaded for a resource URL, with the current
 * employee sorted first and preselected. The search query filters a fixed snapshot of all items by
 * name, surname or patronymic, and every filter clears the selection. Selecting an item, through
 * the command or the property, flags the item with the matching id and re-checks whether Save can
 * run. Saving closes with no result when the choice is the current employee, and otherwise with
 * the employee and its at-work flag.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading.Tasks;
using Assistant.Collections;
using Assistant.Data.Entities.User;
using Assistant.EventArgs.Filtering;
using Assistant.Managers.OnlineOrders.Filtering;
using RENRILIO.Commands;
using RENRILIO.Extensions;
using RENRILIO.ViewModel;
using RENRILIO.ViewModel.Abstract;

namespace Assistant.ViewModel.OnlineOrders.Filtering;

public class SelectColleagueViewModel : PageViewModel<SelectColleagueEventArgs, (EmployeeEntity Employee, bool IsAtWork)?>
{
    private readonly IColleaguesManager _colleaguesManager;
    private ColleagueItemViewModel _selectedItemViewModel;
    private IImmutableList<ColleagueItemViewModel> _allItemsList;
    private string _searchQuery;
    /// <summary>
    /// This field and _currentEmployeeId come from Prepare and must be set before InitializeAsync
    /// loads and orders the list.
    /// </summary>
    private string _resourceUrl;
    private long? _currentEmployeeId;

    public SelectColleagueViewModel(IColleaguesManager colleaguesManager)
    {
        _colleaguesManager = colleaguesManager;

        ItemsCollection = new SafeObservableCollection<ColleagueItemViewModel>();
        FilterCommand = new SafeCommand<string>(OnFilter);
        SelectCommand = new SafeCommand<ColleagueItemViewModel>(OnItemSelected, CanSelect);
        SaveCommand = new SafeAsyncCommand(SaveAsync, CanSave);
    }

    public SafeObservableCollection<ColleagueItemViewModel> ItemsCollection { get; }

    public ColleagueItemViewModel SelectedItemViewModel
    {
        get => _selectedItemViewModel;
        set
        {
            // Only a real change runs the selection update, so assigning the same item again does
            // nothing more.
            if (SetProperty(ref _selectedItemViewModel, value))
            {
                OnItemViewModelSelected(_selectedItemViewModel);
            }
        }
    }

    public string SearchQuery
    {
        get => _searchQuery;
        set
        {
            // Each changed query filters at once. OnFilter trims the query, so it expects a
            // non-null string.
            if (SetProperty(ref _searchQuery, value))
            {
                FilterCommand.Execute(_searchQuery);
            }
        }
    }

    public bool IsBackEnabled => true;

    public ISafeCommand<ColleagueItemViewModel> SelectCommand { get; }

    public ISafeCommand<string> FilterCommand { get; }

    public ISafeAsyncCommand SaveCommand { get; }

    public override void Prepare(SelectColleagueEventArgs parameter)
    {
        _resourceUrl = parameter.ResourceUrl;
        _currentEmployeeId = parameter.EmployeeId;
    }

    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();

        await InitializeItemsCollectionAsync();
        SetSelectedItemViewModel();
    }

    private void OnFilter(string searchQuery)
    {
        var trimmedSearchQuery = searchQuery.Trim();

        // Cleared on every filter, even when the chosen item would still match, so Save stays
        // disabled until a new pick.
        SelectedItemViewModel = null;

        if (trimmedSearchQuery.IsNotEmpty())
        {
            // Matches the trimmed query case-insensitively as a substring of any non-empty name
            // part; for example, a query of "  an " is searched as "an".
            var filtered = _allItemsList
                .Where(m => (m.Value.Employee.Name.IsNotEmpty()
                        && m.Value.Employee.Name.Contains(trimmedSearchQuery, StringComparison.InvariantCultureIgnoreCase))
                    || (m.Value.Employee.Surname.IsNotEmpty()
                        && m.Value.Employee.Surname.Contains(trimmedSearchQuery, StringComparison.InvariantCultureIgnoreCase))
                    || (m.Value.Employee.Patronymic.IsNotEmpty()
                        && m.Value.Employee.Patronymic.Contains(trimmedSearchQuery, StringComparison.InvariantCultureIgnoreCase)));

            ItemsCollection.ReplaceWith(filtered);
            return;
        }

        // An empty or whitespace-only query restores the full list in its loaded order.
        ItemsCollection.ReplaceWith(_allItemsList);
    }

    private void OnItemSelected(ColleagueItemViewModel itemViewModel)
    {
        SelectedItemViewModel = itemViewModel;
    }

    private bool CanSelect(ColleagueItemViewModel itemViewModel)
    {
        // Only items currently shown can be selected, so an item that was filtered out is
        // rejected.
        return itemViewModel is not null && ItemsCollection.Contains(itemViewModel);
    }

    private bool CanSave()
    {
        return SelectedItemViewModel is not null;
    }

    private async Task SaveAsync()
    {
        // Picking the current employee again closes without a result. If SelectedItemViewModel is
        // null, the left side is null and matches only a null _currentEmployeeId.
        if (SelectedItemViewModel?.Value.Employee.Id == _currentEmployeeId)
        {
            await NavigationManager.CloseAsync(this);
            return;
        }

        await NavigationManager.CloseAsync(this, (SelectedItemViewModel.Value.Employee, SelectedItemViewModel.IsAtWork));
    }

    private void OnItemViewModelSelected(ColleagueItemViewModel selectedItemViewModel)
    {
        foreach (var itemViewModel in ItemsCollection)
        {
            // Matches by employee id rather than by reference and only among the items shown. A
            // null selection clears every flag.
            itemViewModel.IsSelected = itemViewModel.Value.Employee.Id == selectedItemViewModel?.Value.Employee.Id;
        }

        SaveCommand.RaiseCanExecuteChanged();
    }

    private async Task<IList<EmployeeContainerEntity>> GetColleaguesAsync()
    {
        return await _colleaguesManager.GetColleaguesAsync(_resourceUrl, default);
    }

    private async Task InitializeItemsCollectionAsync()
    {
        var employeeContainerEntitiesList = await GetColleaguesAsync();

        // Descending order on a bool puts the current employee first, because true sorts after
        // false. The others keep their loaded order, since LINQ ordering is stable.
        _allItemsList = employeeContainerEntitiesList
            .Select(e => new ColleagueItemViewModel(e, isSelected: false))
            .OrderByDescending(e => e.Value.Employee.Id == _currentEmployeeId)
            .ToImmutableList();

        await ItemsCollection.ReplaceWithAsync(_allItemsList);
    }

    private void SetSelectedItemViewModel()
    {
        // Preselects the current employee when it is in the list. Otherwise the selection stays
        // null and Save stays disabled.
        var selectedItemViewModel = ItemsCollection.FirstOrDefault(i => i.Value.Employee.Id == _currentEmployeeId);

        SelectedItemViewModel = selectedItemViewModel;
    }
}
