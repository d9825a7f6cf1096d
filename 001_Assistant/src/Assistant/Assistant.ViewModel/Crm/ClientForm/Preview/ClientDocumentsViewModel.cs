/*
 * Loads a client's service sale documents by phone number and shows them in a list, each group of
 * documents under a header for its creation date. The user can toggle selection on items and then
 * confirm, which navigates to pre-calculation. Prepare must store the form arguments before
 * InitializeAsync runs. When Items is rebuilt, selection is carried over by document Id. Each
 * toggle recomputes HasChanges and SelectedItemsCount, and these two values decide whether
 * ConfirmSelectedCommand can run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Assistant.Collections;
using Assistant.Data.Enums.Services;
using Assistant.EventArgs;
using Assistant.Extensions;
using Assistant.Managers;
using Assistant.NavigationArgs;
using Assistant.Resources;
using Assistant.ViewModel.Crm.ClientForm.Abstract;
using Assistant.ViewModel.Crm.ClientForm.ContextActions;
using Assistant.ViewModel.TransportDocuments.Creating;
using Assistant.ViewModel.TransportDocuments.Creating.Items;
using RENRILIO.Commands;
using RENRILIO.Dialog;
using RENRILIO.Extensions;
using RENRILIO.ViewModel;
using MvvmCross.Commands;

namespace Assistant.ViewModel.Crm.ClientForm.Preview;

public class ClientDocumentsViewModel : ClientFormChildViewModel
{
    private readonly IDocumentsCatalogManager _documentsCatalogManager;
    private readonly IDialog _dialog;
    /// <summary>
    /// Cache of the fetched documents with their selection state as loaded. InitializeAsync reuses
    /// it while it is non-empty, and GetHasChanges compares Items against it by Id.
    /// </summary>
    private IList<TransportDocumentsSelectableItemViewModel> _documents;
    private ClientFormEventArgs _entity;
    private bool _hasChanges;
    private bool _isInitialLoading;

    private readonly ClientFormContextActionsViewModel _contextActionsViewModel;

    public ClientDocumentsViewModel(
        ClientFormContextActionsViewModel contextActionsViewModel,
        IDocumentsCatalogManager documentsCatalogManager,
        IDialog dialog) : this(null, contextActionsViewModel, documentsCatalogManager, dialog)
    {
    }

    public ClientDocumentsViewModel(
        Func<int> getActivePageIndexFunc,
        ClientFormContextActionsViewModel contextActionsViewModel,
        IDocumentsCatalogManager documentsCatalogManager,
        IDialog dialog) : base(getActivePageIndexFunc)
    {
        _documentsCatalogManager = documentsCatalogManager;
        _dialog = dialog;
        _contextActionsViewModel = contextActionsViewModel;

        Items = new SafeObservableCollection<MvxItemViewModel>();

        // A long press always toggles an item; a plain tap toggles only once at least one item is
        // selected.
        LongSelectDocumentCommand = new SafeCommand<MvxItemViewModel>(LongSelectDocument, _ => true);
        SelectDocumentCommand = new SafeCommand<MvxItemViewModel>(SelectDocument, _ => true);

        ConfirmSelectedCommand = new SafeAsyncCommand(ConfirmSelectedAsync, canExecute: CanConfirmSelected);
        IsInitialLoading = true;
        // These commands are installed on the shared context-actions view model. They are enabled
        // while Items has any entry, date headers included.
        _contextActionsViewModel.SelectAllDocumentsCommand = new MvxCommand(
            () => ChangeAllItemsSelection(true),
            () => Items.Any());

        _contextActionsViewModel.DeselectAllDocumentsCommand = new MvxCommand(
            () => ChangeAllItemsSelection(false),
            () => Items.Any());
    }

    public new SafeObservableCollection<MvxItemViewModel> Items { get; }

    public ISafeAsyncCommand ConfirmSelectedCommand { get; }

    public ISafeCommand<MvxItemViewModel> LongSelectDocumentCommand { get; }

    public ISafeCommand<MvxItemViewModel> SelectDocumentCommand { get; }

    public bool HasChanges
    {
        get => _hasChanges;
        private set
        {
            SetProperty(ref _hasChanges, value);
            ((IRaiseCanExecuteChanged)ConfirmSelectedCommand).RaiseCanExecuteChanged();
        }
    }

    /// <summary>
    /// Returns null when nothing is selected, so a count of zero is never shown; three selected
    /// items give "3".
    /// </summary>
    public string? SelectedItemsCount
    {
        get
        {
            var count = Items.OfType<TransportDocumentsSelectableItemViewModel>()
                .Count(item => item.IsSelected == true);

            return count is 0 ? null : count.ToString();
        }
    }

    public bool IsInitialLoading
    {
        get => _isInitialLoading;
        set => SetProperty(ref _isInitialLoading, value);
    }

    public override void Prepare(ClientFormEventArgs entity)
    {
        _entity = entity;
    }

    protected override async Task InitializeAsync()
    {
        // Loads only on page index 2. Returning here comes before the try block, so
        // IsInitialLoading stays unchanged.
        if (ActivePage != 2)
            return;

        try
        {
            // Uses the customer's phone first and falls back to the client form's work phone when
            // the first gives null.
            var phone = _entity.Customer?.PhoneNumber.ToValidatedPhoneNumber(false)
                        ?? _entity.ClientForm?.PhoneWork.ToValidatedPhoneNumber(false);

            // Fetches only when the cache is null or empty and a phone is known; otherwise the
            // cached list is reused.
            if ((_documents is null || _documents.IsEmpty()) && phone.NotNullNorEmpty())
            {
                var documents = await _documentsCatalogManager.GetServiceSaleDocumentsAsync(phone);

                _documents = documents.Select(
                        document => new TransportDocumentsSelectableItemViewModel(document, false, LocalizationFacade))
                    .ToList();
            }

            if (_documents is null)
                _documents = new List<TransportDocumentsSelectableItemViewModel>();

            var viewModels = new List<MvxItemViewModel>();

            // Adds one header per distinct creation day, followed by that day's documents. For
            // example, two documents from one day and one from another give header, item, item,
            // header, item. A null date gets a header for the current UTC time.
            foreach (var date in _documents.Select(vm => vm.Value?.Created.Date).Distinct())
            {
                var dateItem = new DateTitleItemViewModel(LocalizationFacade, date ?? DateTime.UtcNow);
                viewModels.Add(dateItem);

                var items = _documents
                    .Where(vm => vm.Value.Created.Date == date)
                    .Select(
                        vm => new TransportDocumentsSelectableItemViewModel(
                            vm.Value, vm.IsSelected, LocalizationFacade));

                viewModels.AddRange(items);
            }

            // Items built here are new instances, so selection made in the previous Items is
            // copied across by matching document Id before the list is replaced.
            var selectedDocuments = viewModels.OfType<TransportDocumentsSelectableItemViewModel>()
                .AsParallel()
                .Where(item => Items.OfType<TransportDocumentsSelectableItemViewModel>()
                    .Any(oldItem => oldItem.Value.Id == item.Value.Id && oldItem.IsSelected == true));

            selectedDocuments
                .ForEach(item => item.IsSelected = true);

            await Items.ReplaceWithAsync(viewModels);
            // Items has just changed, so the select-all and deselect-all commands re-evaluate
            // whether they can run.
            _contextActionsViewModel.SelectAllDocumentsCommand?.RaiseCanExecuteChanged();
            _contextActionsViewModel.DeselectAllDocumentsCommand?.RaiseCanExecuteChanged();
        }
        finally
        {
            // Clears the loading flag even if fetching or building fails.
            IsInitialLoading = false;
        }
    }

    protected override async Task RefreshAsync()
    {
        // Copies the cached list and then clears the cache, so the fetch condition in
        // InitializeAsync holds again. Afterwards, selection flags from the copy are applied to
        // the reloaded cache by Id.
        var originalDocuments = new List<TransportDocumentsSelectableItemViewModel>(_documents);

        _documents = null;

        await base.RefreshAsync();

        _documents?.AsParallel()
            .Where(item => originalDocuments.Any(oldItem => oldItem.Value.Id == item.Value.Id && oldItem.IsSelected == true))
            .ForEach(item => item.IsSelected = true);

        await RaisePropertyChanged(nameof(SelectedItemsCount));
    }

    private async Task ConfirmSelectedAsync()
    {
        var selectedItems = Items.OfType<TransportDocumentsSelectableItemViewModel>().ToList();
        var selectedDocuments = selectedItems
            .Where(document => document.IsSelected == true);

        // Shows a warning when every selected document has an Empty fill status. Navigation still
        // follows after the dialog closes.
        if (selectedDocuments.All(document => document.Value.FillStatus is WdcStatus.Empty))
        {
            await _dialog.ShowAsync(Strings.DocumentsValidationPayAttention,
                Strings.TransportDocumentsEmptyWdcText,
                "Ок");
        }

        // Only the client form's work phone is used here. The arguments carry every document item
        // in Items, whether selected or not.
        var clientPhone = _entity.ClientForm?.PhoneWork.ToValidatedPhoneNumber(false);
        await NavigationManager.NavigateAsync<TransportDocumentsPreCalculatingViewModel,
            TransportDocumentsPreCalcNavigationArgs>(
            new TransportDocumentsPreCalcNavigationArgs(clientPhone, selectedItems?.ToList()));
    }

    private bool CanConfirmSelected()
    {
        // Confirming needs both a difference from the cached selection and at least one selected
        // item.
        return HasChanges && SelectedItemsCount != null;
    }

    private bool GetHasChanges()
    {
        // True when any displayed item's IsSelected differs from the cached document with the same
        // Id. False when the cache is null.
        return Items.OfType<TransportDocumentsSelectableItemViewModel>()
            .AsParallel()
            .Any(item => _documents?.Any(original =>
                original.Value.Id == item.Value.Id && original.IsSelected != item.IsSelected) ?? false);
    }

    private void LongSelectDocument(MvxItemViewModel arg)
    {
        if (arg is TransportDocumentsSelectableItemViewModel vm)
        {
            vm.IsSelected = !vm.IsSelected;
            // HasChanges is set after the toggle because its setter refreshes
            // ConfirmSelectedCommand, which reads the new selection.
            HasChanges = GetHasChanges();
            RaisePropertyChanged(nameof(SelectedItemsCount));
        }
    }

    private void SelectDocument(MvxItemViewModel arg)
    {
        // A plain tap acts only while selection mode is active, that is, while at least one item
        // is selected.
        if (SelectedItemsCount.NotNullNorEmpty())
        {
            LongSelectDocument(arg);
        }
    }
    
    private void ChangeAllItemsSelection(bool isSelected)
    {
        // Sets every document item to the same state and then recomputes change tracking and the
        // count shown.
        Items.OfType<TransportDocumentsSelectableItemViewModel>()
            .ForEach(item => item.IsSelected = isSelected);

        HasChanges = GetHasChanges();
        RaisePropertyChanged(nameof(SelectedItemsCount));
    }
}
