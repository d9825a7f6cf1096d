/*
 * Shows a date-grouped list of transport documents so the user can pick some, and returns the
 * choice to the page that opened it. Prepare stores the navigation arguments, and InitializeAsync
 * then builds Items, fetching documents by phone and agent only when none were passed in and
 * reload is allowed. Each selectable item copies a document from _documents, so _documents keeps
 * the starting selection. GetHasChanges compares Items against that starting selection, and the
 * result drives the confirm command and the totals. Closing with changes asks the user first;
 * confirming returns the items.
 */
using Assistant.Collections;
using Assistant.Data.Entities.Documents.Services;
using Assistant.Data.Enums.Services;
using Assistant.Extensions;
using Assistant.Managers;
using Assistant.NavigationArgs;
using Assistant.Resources;
using Assistant.ViewModel.TransportDocuments.Creating.Items;
using RENRILIO.Commands;
using RENRILIO.Dialog;
using RENRILIO.Extensions;
using RENRILIO.ViewModel;
using RENRILIO.ViewModel.Abstract;
using System.Linq;

namespace Assistant.ViewModel.TransportDocuments.Creating;

public class TransportDocumentsSelectViewModel : PageViewModel<TransportDocumentsSelectNavigationArgs, IEnumerable<TransportDocumentsSelectableItemViewModel>>
{

    private readonly IDocumentsCatalogManager _documentsCatalogManager;
    private readonly IDialog _dialog;

    private string? _phone;
    private long? _agentId;
    /// <summary>
    /// Holds the selection state as it was when loaded, matched to displayed items by document Id.
    /// It is not changed by toggling, because displayed items are separate copies.
    /// </summary>
    private IList<TransportDocumentsSelectableItemViewModel>? _documents;
    private bool _hasChanges;
    private bool _isInitialLoading;
    /// <summary>
    /// Set from the navigation arguments; null there counts as false. When true, InitializeAsync
    /// shows only the documents passed in and never calls the catalog manager.
    /// </summary>
    private bool _disableReload;

    public TransportDocumentsSelectViewModel(IDocumentsCatalogManager documentsCatalogManager,
        IDialog dialog)
    {
        _documentsCatalogManager = documentsCatalogManager;
        _dialog = dialog;

        _phone = string.Empty;

        Items = new SafeObservableCollection<MvxItemViewModel>();

        SelectDocumentCommand = new SafeCommand<MvxItemViewModel>(
            SelectDocument,
            _ => true);

        OpenDocumentCommand = new SafeCommand<MvxItemViewModel>(
            OpenDocument,
            _ => true);

        ConfirmSelectedCommand = new SafeAsyncCommand(
            ConfirmSelectedAsync,
            CanConfirmSelected);

        SelectAllCommand = new SafeCommand(
            () => ChangeAllItemsSelection(true),
            () => Items.Any());

        CancelSelectionCommand = new SafeCommand(
            () => ChangeAllItemsSelection(false),
            () => Items.Any());

        // Stays true until the first InitializeAsync finishes, even if that run throws.
        IsInitialLoading = true;
    }

    public SafeObservableCollection<MvxItemViewModel> Items { get; }
       
    public ISafeAsyncCommand ConfirmSelectedCommand { get; }

    public ISafeCommand<MvxItemViewModel> SelectDocumentCommand { get; }

    public ISafeCommand<MvxItemViewModel> OpenDocumentCommand { get; }

    /// <summary>
    /// Each total sums only items whose IsSelected is true, so with nothing selected it shows a
    /// formatted zero plus the unit text.
    /// </summary>
    public string TotalToPayStringPresentation =>
        Items.OfType<TransportDocumentsSelectableItemViewModel>()
            .Where(item => item.IsSelected == true)
            .Sum(item => item.Value.ToPay).ToPriceFormattedString() + " " + Strings.CurrencyUahText;

    public string TotalPriceStringPresentation =>
        Items.OfType<TransportDocumentsSelectableItemViewModel>()
            .Where(item => item.IsSelected == true)
            .Sum(item => item.Value.AmountNds).ToPriceFormattedString() + " " + Strings.CurrencyUahText;

    public string TotalPaidStringPresentation =>
        Items.OfType<TransportDocumentsSelectableItemViewModel>()
            .Where(item => item.IsSelected == true)
            .Sum(item => item.Value.Paid).ToPriceFormattedString() + " " + Strings.CurrencyUahText;

    public string TotalWeightStringPresentation =>
        Items.OfType<TransportDocumentsSelectableItemViewModel>()
            .Where(item => item.IsSelected == true)
            .Sum(item => item.Value.WeightGross).ToPriceFormattedString() + " " + Strings.AppKilogramShortened;

    public bool HasChanges
    {
        get => _hasChanges;
        // Every selection change goes through this setter, so the notifications below also refresh
        // the totals when the HasChanges value itself stays the same.
        private set
        {
            SetProperty(ref _hasChanges, value);

            ConfirmSelectedCommand.RaiseCanExecuteChanged();

            RaisePropertyChanged(nameof(TotalToPayStringPresentation));
            RaisePropertyChanged(nameof(TotalPriceStringPresentation));
            RaisePropertyChanged(nameof(TotalPaidStringPresentation));
            RaisePropertyChanged(nameof(TotalWeightStringPresentation));
        }
    }

    public string? SelectedItemsCount
    {
        get
        {
            var selectedItemsCount = Items.OfType<TransportDocumentsSelectableItemViewModel>()
                .Count(item => item.IsSelected == true);

            // Returns null rather than "0", and CanConfirmSelected and OpenDocument read null as
            // meaning nothing is selected.
            return selectedItemsCount == 0
                ? null
                : selectedItemsCount.ToString();
        }
    }

    public ISafeCommand SelectAllCommand { get; }

    public ISafeCommand CancelSelectionCommand { get; }

    public bool IsInitialLoading
    {
        get => _isInitialLoading;
        set => SetProperty(ref _isInitialLoading, value);
    }

    public override void Prepare(TransportDocumentsSelectNavigationArgs parameter)
    {
        _phone = parameter.Phone;
        _agentId = parameter.AgentId;
        _documents = parameter.SelectedDocuments;
        _disableReload = parameter.DisableReload ?? false;
    }

    protected override async Task InitializeAsync()
    {
        try
        {
            if (!_disableReload)
            {
                // Documents passed in through Prepare are used as they are. A fetch happens only
                // when the list is null or empty.
                if (_documents == null || _documents.IsEmpty())
                {
                    _documents = (await _documentsCatalogManager
                        .GetServiceSaleDocumentsAsync(_phone, _agentId))
                        .Select(document => new TransportDocumentsSelectableItemViewModel(document, false, LocalizationFacade))
                        .ToList();
                }
            }

            if (_documents == null)
            {
                _documents = new List<TransportDocumentsSelectableItemViewModel>();
            }

            var items = new List<MvxItemViewModel>();

            // Adds one date header per distinct creation date, in order of first appearance, each
            // followed by its documents. For example, three documents created on two days give
            // header, doc, doc, header, doc. A null date gets a header with the current UTC time.
            foreach (var date in _documents.Select(vm => vm.Value?.Created.Date).Distinct())
            {
                items.Add(new DateTitleItemViewModel(
                    LocalizationFacade,
                    date ?? DateTime.UtcNow));

                // New item instances are created here so that later toggling leaves the copies in
                // _documents unchanged as the baseline.
                items.AddRange(_documents
                    .Where(vm => vm.Value.Created.Date == date)
                    .Select(vm => new TransportDocumentsSelectableItemViewModel(vm.Value, vm.IsSelected, LocalizationFacade)));
            }

            // On a reload, selections in the previous Items are copied onto the new items by
            // document Id, so the user's picks survive.
            items.OfType<TransportDocumentsSelectableItemViewModel>()
                .AsParallel()
                .Where(item => Items
                    .OfType<TransportDocumentsSelectableItemViewModel>()
                    .Any(oldItem => oldItem.Value!.Id == item.Value!.Id && oldItem.IsSelected == true))
                .ForEach(item => item.IsSelected = true);

            await Items.ReplaceWithAsync(items);

            SelectAllCommand.RaiseCanExecuteChanged();
            CancelSelectionCommand.RaiseCanExecuteChanged();
        }
        finally
        {
            IsInitialLoading = false;
        }
    }

    protected override async Task CloseAsync()
    {
        // Without changes the page closes at once. With changes, a true answer from the dialog
        // keeps the page open, and any other answer closes it with a null result.
        var needCancel = HasChanges;

        if (needCancel)
            needCancel = await _dialog.ShowYesNoAsync(
                Strings.TransportDocumentsSelectCancelTitle,
                Strings.TransportDocumentsSelectCancelBody,
                Strings.AppNoPascalCase,
                Strings.AppYesPascalCase);

        if (needCancel)
            return;

        await NavigationManager.CloseAsync<IEnumerable<TransportDocumentsSelectableItemViewModel>>(this, null);
    }

    protected override async Task RefreshAsync()
    {
        // Copies the list before clearing _documents, because a null list makes InitializeAsync
        // fetch again, unless reload is disabled.
        var originalDocuments = new List<TransportDocumentsSelectableItemViewModel>(_documents!);
        _documents = null;

        await base.RefreshAsync();
        
        // Marks as selected, in the newly loaded baseline, the documents that were selected before
        // the refresh, matched by Id.
        _documents?.AsParallel()
            .Where(item => originalDocuments.Any(oldItem => oldItem.Value!.Id == item.Value!.Id && oldItem.IsSelected == true))
            .ForEach(item => item.IsSelected = true);

        await RaisePropertyChanged(nameof(SelectedItemsCount));
    }

    private async Task ConfirmSelectedAsync()
    {
        var items = Items.OfType<TransportDocumentsSelectableItemViewModel>();
        // At least one item is selected whenever this runs, because CanConfirmSelected requires
        // it. The warning appears only when every selected document has an empty fill status, and
        // the page still closes afterwards.
        if (items.Where(document => document.IsSelected == true)
            .All(document => document.Value!.FillStatus == WdcStatus.Empty))
        {
            await _dialog.ShowAsync(Strings.DocumentsValidationPayAttention, Strings.TransportDocumentsEmptyWdcText, "Ок");
        }

        // Passes every selectable item, selected or not, as the page result.
        await NavigationManager.CloseAsync(this, items);
    }

    private bool CanConfirmSelected()
    {
        return HasChanges && SelectedItemsCount != null;
    }

    private bool GetHasChanges()
    {
        // True if any displayed item's IsSelected differs from the baseline entry with the same
        // Id. For example, selecting document A and then deselecting it returns false again. Items
        // with no matching Id never count as changes.
        return Items.OfType<TransportDocumentsSelectableItemViewModel>()
            .AsParallel()
            .Any(item => _documents?.Any(original => original.Value!.Id == item.Value!.Id && original.IsSelected != item.IsSelected) == true);
    }

    private void SelectDocument(MvxItemViewModel arg)
    {
        if (arg is not TransportDocumentsSelectableItemViewModel item)
            return;

        item.IsSelected = !item.IsSelected;

        HasChanges = GetHasChanges();
        RaisePropertyChanged(nameof(SelectedItemsCount));
    }

    private void OpenDocument(MvxItemViewModel arg)
    {
        // A tap opens nothing here. It toggles the item only while at least one item is already
        // selected, so single taps add to an existing selection.
        if (SelectedItemsCount.NotNullNorEmpty())
            SelectDocument(arg);
    }

    private void ChangeAllItemsSelection(bool isSelected)
    {
        // Sets every item the same way, then recomputes HasChanges, so a select-all that matches
        // the baseline leaves the confirm command disabled.
        Items.OfType<TransportDocumentsSelectableItemViewModel>()
            .ForEach(item => item.IsSelected = isSelected);

        HasChanges = GetHasChanges();
        RaisePropertyChanged(nameof(SelectedItemsCount));
    }
}
