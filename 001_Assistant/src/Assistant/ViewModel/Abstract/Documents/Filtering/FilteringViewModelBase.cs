/*
 * Base page for a document filter screen. It takes a filter state, shows it as selectable items
 * grouped into categories, mirrors the current selection as removable chips and returns a new
 * state on save. The constructor builds the item view models from a fresh default state. Prepare
 * or ReloadFromBundle may later replace FilteringStateViewModel, and InitializeAsync then copies
 * that state into the items' IsSelected flags and builds the chips. Every selection change, chip
 * removal or reset goes through ReloadSelectedFilters, which rebuilds the chips and refreshes
 * Save, Reset and CanReset.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Assistant.Data.Enums.Catalog;
using Assistant.Resources;
using Assistant.ViewModel.Abstract.Documents.Filtering.Items;
using Assistant.ViewModel.Documents.Filtering;
using RENRILIO.Commands;
using RENRILIO.Dialog;
using RENRILIO.Extensions;
using RENRILIO.ViewModel;
using MvvmCross.ViewModels;

namespace Assistant.ViewModel.Abstract.Documents.Filtering;

public abstract class FilteringViewModelBase<TFilteringStateViewModel> : PageViewModel<TFilteringStateViewModel, TFilteringStateViewModel>
    where TFilteringStateViewModel : FilteringStateBaseViewModel, new()
{
    private IList<ExpandableFilterItemViewModel> _filteringCategories;

    protected FilteringViewModelBase(IDialog dialog)
    {
        Dialog = dialog;

        // Item arrays are sized from this default state, so the available options always come from
        // the parameterless constructor; a passed-in state only decides which of them are
        // selected.
        FilteringStateViewModel = new TFilteringStateViewModel();

        // date time filter viewmodel
        FilteringDateItemViewModel = new FilteringDateItemViewModel(FilteringStateViewModel.DateFrom,
            FilteringStateViewModel.DateTo, LocalizationFacade, Dialog);

        // author filter viewmodels
        AuthorItemViewModels = new[]
        {
            new AuthorItemViewModel(Author.All),
            new AuthorItemViewModel(Author.My),
            new AuthorItemViewModel(Author.NotMy)
        };

        // Keys run 0..n-1 in insertion order, because every Add uses the current Count and the
        // dictionary is cleared before each rebuild.
        SelectedFilters = new Dictionary<int, FilterChipItemViewModel>();

        // order, action or doc type filters viewmodels
        InitDocumentTypeItemViewModels();

        // status filters viewmodels
        InitStatusItemViewModels();

        // commands
        SaveCommand = new SafeAsyncCommand(SaveFilters, CanSaveFilters);
        ResetFiltersCommand = new SafeCommand(ResetFilters, CanResetFilters);
        FilterItemSelectedCommand = new SafeCommand<MvxItemViewModel>(FilterItemSelected);

        FilterChipItemClearCommand = new SafeCommand<MvxItemViewModel[]>(ClearFilterChipItem);
    }

    public TFilteringStateViewModel FilteringStateViewModel { get; private set; }

    public DocumentTypeItemViewModel[] DocumentTypeItemViewModels { get; protected set; }

    public StatusItemViewModel[] StatusItemViewModels { get; protected set; }

    public AuthorItemViewModel[] AuthorItemViewModels { get; }

    public FilteringDateItemViewModel FilteringDateItemViewModel { get; }

    public IList<ExpandableFilterItemViewModel> FilteringCategories
    {
        get => _filteringCategories;
        set => SetProperty(ref _filteringCategories, value);
    }

    public Dictionary<int, FilterChipItemViewModel> SelectedFilters { get; }

    public ISafeCommand<MvxItemViewModel[]> FilterChipItemClearCommand { get; }

    public ISafeAsyncCommand SaveCommand { get; }

    public SafeCommand ResetFiltersCommand { get; }

    public ISafeCommand<MvxItemViewModel> FilterItemSelectedCommand { get; }

    /// <summary>
    /// Recomputed on every read; ReloadSelectedFilters raises its change notification.
    /// </summary>
    public bool CanReset => CanResetFilters();

    protected IDialog Dialog { get; }

    protected abstract TFilteringStateViewModel InstantiateFilteringStateViewModel(IList<DocumentType> types,
        IList<DocumentCompositeState> states, Author authorType);

    protected abstract TFilteringStateViewModel GetCurrentFilteringStateViewModel();

    /// <summary>
    /// Only the state is replaced here; the items keep their constructor-built set and receive
    /// their selection in InitializeAsync.
    /// </summary>
    public override void Prepare(TFilteringStateViewModel parameter)
    {
        FilteringStateViewModel = parameter;
    }

    protected virtual void InitCategories()
    {
        // init categories
        FilteringCategories = new List<ExpandableFilterItemViewModel>
        {
            new(new[] { FilteringDateItemViewModel }, Strings.FilteringDate),
            new(AuthorItemViewModels, Strings.FilteriingAuthor),
            new(StatusItemViewModels, Strings.FilteringDocumentStatus),
        };
    }

    /// <summary>
    /// Order matters: the flags must be copied from the state before the chips are built from those
    /// flags, or the chips would show stale selection.
    /// </summary>
    protected override Task InitializeAsync()
    {
        InitCategories();

        // init items from filtering states
        InitFiltersFromState();

        // init selected filters
        InitSelectedFilters();

        return base.InitializeAsync();
    }

    public override void ViewDestroy(bool viewFinishing = true)
    {
        base.ViewDestroy(viewFinishing);

        // The handler is detached only when the view is really finishing, not when it is merely
        // recreated.
        if (viewFinishing)
            UnsubscribeFromPropertyChangedEvents();
    }

    protected override void SaveStateToBundle(IMvxBundle bundle)
    {
        base.SaveStateToBundle(bundle);
        // The state is stored in the bundle so that a recreated page restores it in
        // ReloadFromBundle, overriding the one from Prepare.
        bundle.Write(FilteringStateViewModel);
    }

    protected override void ReloadFromBundle(IMvxBundle state)
    {
        base.ReloadFromBundle(state);
        FilteringStateViewModel = state.Read<TFilteringStateViewModel>();
    }

    protected virtual void InitFiltersFromState()
    {
        // Detaches the date handler first, so the date assignments below do not trigger
        // FilterItemSelected and rebuild the chips halfway through.
        UnsubscribeFromPropertyChangedEvents();

        FilteringDateItemViewModel.DateFrom = FilteringStateViewModel.DateFrom;
        FilteringDateItemViewModel.DateTo = FilteringStateViewModel.DateTo;

        //init type filters
        foreach (var documentTypeItemViewModel in DocumentTypeItemViewModels)
        {
            // A type is selected when the state lists it: with default types [A, B, C] and state
            // types [B], only B is selected.
            documentTypeItemViewModel.IsSelected =
                FilteringStateViewModel.Types.Contains(documentTypeItemViewModel.DocumentType);
        }

        //init author filters
        foreach (var authorItemViewModel in AuthorItemViewModels)
        {
            // Exactly one author item ends up selected: the one matching the state's author.
            authorItemViewModel.IsSelected = authorItemViewModel.Author.Equals(FilteringStateViewModel.AuthorType);
        }

        //init states filters
        foreach (var statusItemViewModel in StatusItemViewModels)
        {
            statusItemViewModel.IsSelected =
                FilteringStateViewModel.States.Contains(statusItemViewModel.DocumentCompositeState);
        }
    }

    protected void InitSelectedFilters()
    {
        SelectedFilters.Clear();

        ProduceSelectedFilters();

        RaisePropertyChanged(nameof(SelectedFilters));
    }

    protected virtual void ProduceSelectedFilters()
    {
        // The date chip is always first, at key 0, and uses the title-only constructor, so tapping
        // it does nothing.
        SelectedFilters.Add(SelectedFilters.Count,
            new FilterChipItemViewModel(
                $"{FilteringDateItemViewModel.DateFrom.ToShortDateString()} - {FilteringDateItemViewModel.DateTo.ToShortDateString()}"));
        AddSelectedFiltersByCategory(DocumentTypeItemViewModels, Strings.FilteringDocumentType);
        AddSelectedFiltersByCategory(AuthorItemViewModels, Strings.FilteriingAuthor);
        AddSelectedFiltersByCategory(StatusItemViewModels, Strings.FilteringDocumentStatus);
    }

    protected void AddSelectedFiltersByCategory(
        IEnumerable<SelectableTypeItemViewModel> itemViewModels,
        string title)
    {
        var selectedItems = itemViewModels.Where(i => i.IsSelected)
            .ToArray();

        // When every item in a category is selected, one chip with the category title holds them
        // all: three of three statuses give one chip, two of three give two chips. An empty
        // category also counts as all selected and yields a title chip with no items.
        if (selectedItems.Length == itemViewModels.Count())
        {
            SelectedFilters.Add(
                SelectedFilters.Count,
                new FilterChipItemViewModel(title, FilterChipItemClearCommand, selectedItems));

            return;
        }

        foreach (var itemViewModel in itemViewModels)
        {
            if (itemViewModel.IsSelected)
            {
                SelectedFilters.Add(
                    SelectedFilters.Count,
                    new FilterChipItemViewModel(itemViewModel.Title, FilterChipItemClearCommand,
                        new MvxItemViewModel[] { itemViewModel }));
            }
        }
    }

    protected void OnFilteringStateViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // Date edits count as selecting the date item, so the date chip text is rebuilt through
        // ReloadSelectedFilters.
        FilterItemSelected(FilteringDateItemViewModel);
    }

    protected virtual void UnsubscribeFromPropertyChangedEvents()
    {
        FilteringDateItemViewModel.PropertyChanged -= OnFilteringStateViewModelPropertyChanged;
    }

    protected virtual void SubscribeToPropertyChangedEvents()
    {
        FilteringDateItemViewModel.PropertyChanged += OnFilteringStateViewModelPropertyChanged;
    }

    protected virtual bool CanSaveFilters()
    {
        // Author and dates are not checked; saving needs at least one selected type and one
        // selected status.
        return DocumentTypeItemViewModels.Any(x => x.IsSelected) &&
               StatusItemViewModels.Any(x => x.IsSelected);
    }

    private Task SaveFilters()
    {
        UnsubscribeFromPropertyChangedEvents();

        //close current view model and return filtering view model as a result
        if (CloseCompletionSource.Task.Status == TaskStatus.WaitingForActivation)
        {
            var filteringStateViewModel = GetCurrentFilteringStateViewModel();
            CloseCompletionSource.SetResult(filteringStateViewModel);
        }


        return CloseAsync();
    }

    protected virtual void ResetFilters()
    {
        // Reset restores the default state and reapplies flags and chips; the item arrays
        // themselves are not rebuilt.
        FilteringStateViewModel = new TFilteringStateViewModel();
        InitFiltersFromState();
        ReloadSelectedFilters();
    }

    protected virtual bool CanResetFilters()
    {
        // Uses the overloaded != and so the subclass IsEquals; reset is enabled whenever the
        // current selection differs from a fresh default.
        return GetCurrentFilteringStateViewModel() != new TFilteringStateViewModel();
    }

    protected virtual void OnFilterItemViewModelSelected(MvxItemViewModel filteringItemViewModel)
    {
        if (filteringItemViewModel is AuthorItemViewModel authorItemViewModel)
        {
            // All authors are cleared before the toggle, so the tapped author reads false and
            // always ends selected: authors behave as a single choice and cannot be deselected by
            // tapping.
            AuthorItemViewModels.ForEach(x => { x.IsSelected = false; });
            authorItemViewModel.IsSelected = !authorItemViewModel.IsSelected;
        }
        else if (filteringItemViewModel is SelectableTypeItemViewModel selectableTypeItemViewModel)
        {
            selectableTypeItemViewModel.IsSelected = !selectableTypeItemViewModel.IsSelected;
        }
    }

    protected virtual void ClearFilterChipItem(MvxItemViewModel[] mvxItemViewModels)
    {
        foreach (var mvxItemViewModel in mvxItemViewModels)
        {
            // The first matching case wins, and AuthorItemViewModel is itself a
            // SelectableTypeItemViewModel, so the author case must stay above the general one.
            switch (mvxItemViewModel)
            {
                case ColleagueFilterItemViewModel colleagueFilterItemViewModel:
                    colleagueFilterItemViewModel.EmployeeId = null;
                    break;
                case AuthorItemViewModel:
                    // Removing an author chip does not clear the authors; it restores the author
                    // of the current state.
                    foreach (var authorItemViewModel in AuthorItemViewModels)
                    {
                        authorItemViewModel.IsSelected =
                            authorItemViewModel.Author.Equals(FilteringStateViewModel.AuthorType);
                    }

                    break;
                case FilteringAmountItemViewModel filteringAmountItemViewModel:
                    filteringAmountItemViewModel.AmountFromString = string.Empty;
                    filteringAmountItemViewModel.AmountToString = string.Empty;
                    break;
                case SelectableTypeItemViewModel selectableTypeItemViewModel:
                    selectableTypeItemViewModel.IsSelected = false;
                    break;
            }
        }

        ReloadSelectedFilters();
    }

    private void FilterItemSelected(MvxItemViewModel filteringItemViewModel)
    {
        OnFilterItemViewModelSelected(filteringItemViewModel);
        ReloadSelectedFilters();
    }

    protected virtual void ReloadSelectedFilters()
    {
        InitSelectedFilters();
        SaveCommand.RaiseCanExecuteChanged();
        ResetFiltersCommand.RaiseCanExecuteChanged();
        RaisePropertyChanged(nameof(CanReset));
    }

    private void InitDocumentTypeItemViewModels()
    {
        // Builds one item per type in the state's order; Types must already be set by the state's
        // constructor.
        var count = FilteringStateViewModel.Types.Count;

        DocumentTypeItemViewModels = new DocumentTypeItemViewModel[count];

        for (var i = 0; i < count; i++)
        {
            DocumentTypeItemViewModels[i] = new DocumentTypeItemViewModel(FilteringStateViewModel.Types[i]);
        }
    }

    /// <summary>
    /// Same construction for statuses, from the state's States list.
    /// </summary>
    protected virtual void InitStatusItemViewModels()
    {
        var count = FilteringStateViewModel.States.Count;

        StatusItemViewModels = new StatusItemViewModel[count];

        for (var i = 0; i < count; i++)
        {
            StatusItemViewModels[i] = new StatusItemViewModel(FilteringStateViewModel.States[i]);
        }
    }
}
