/*
 * Tracks which sales documents are attached to a transport document for the current phone or
 * agent. Changing Phone or AgentId discards the selection, and SelectDocumentsCommand opens a
 * selection screen with the current list and stores what it returns. Every change to the list
 * publishes a ServiceDocumentsDocumentsUpdatedMessage with this instance and refreshes the count
 * and the unweighted-items flag. The command is enabled only while a phone or agent is set and
 * nothing is loading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Assistant.Data.Entities.Documents.Services;
using Assistant.Extensions;
using Assistant.Messages.Services;
using Assistant.NavigationArgs;
using RENRILIO.Commands;
using RENRILIO.Extensions;
using RENRILIO.Localization.Facades;
using RENRILIO.Localization.ViewModels;
using RENRILIO.Messengers;
using RENRILIO.MVVM.Navigation.Managers;

namespace Assistant.ViewModel.TransportDocuments.Creating.Items;

public class DocumentsSelectionSectionViewModel : MvxLocalizableItemViewModel
{
    public ISafeAsyncCommand SelectDocumentsCommand { get; }

    /// <summary>
    /// Upper bound for DocumentsCount: 120 selected documents show as 99.
    /// </summary>
    private const int MaxDocumentsCounter = 99;

    private readonly INavigationManager _navigationManager;
    private readonly IMessenger _messenger;

    private bool _isLoading;
    private List<TransportDocumentsSelectableItemViewModel> _documents;
    private string _phone;
    private long? _agentId;

    public DocumentsSelectionSectionViewModel(
        INavigationManager navigationManager,
        ILocalizationFacade localizationFacade,
        IMessenger messenger,
        string phone = null,
        List<TransportDocumentsSelectableItemViewModel> documents = null)
        : base(localizationFacade)
    {
        _navigationManager = navigationManager;
        // Initial phone and documents go straight into the fields, bypassing the normalization and
        // reset done by the setters.
        _phone = phone;
        _documents = documents;
        _messenger = messenger;

        SelectDocumentsCommand = new SafeAsyncCommand(SelectDocumentsAsync, CanSelectDocuments);
    }

    #region Properties

    public bool IsLoading
    {
        get => _isLoading;
        private set
        {
            var newValue = SetProperty(ref _isLoading, value);
            // SetProperty returns whether the value changed, so command availability is
            // re-evaluated only on a real change.
            if (newValue)
            {
                SelectDocumentsCommand.RaiseCanExecuteChanged();
            }
        }
    }
    public string Phone
    {
        get => _phone;
        set
        {
            // Null or empty becomes an empty string; anything else is normalized by
            // ToValidatedPhoneNumber before it is compared with the stored value.
            value = string.IsNullOrEmpty(value) ? string.Empty : value.ToValidatedPhoneNumber(false);
            var isPhoneChanged = SetProperty(ref _phone, value);
            if (isPhoneChanged)
            {
                // The selection belonged to the previous phone, so it is dropped.
                ResetDocuments();

                RaisePropertyChanged(nameof(CanSelect));
            }
        }
    }

    public long? AgentId
    {
        get => _agentId;
        set
        {
            var isAgentShanged = SetProperty(ref _agentId, value);
            if (isAgentShanged)
            {
                ResetDocuments();

                RaisePropertyChanged(nameof(CanSelect));
            }
        }
    }

    public bool CanSelect => CanSelectDocuments();

    /// <summary>
    /// IsSelected is nullable and only true counts; the result is null when no list has been
    /// loaded.
    /// </summary>
    public IReadOnlyList<ServicesSalesDocumentEntity> SelectedDocuments => _documents
        ?.Where(document => document.IsSelected == true)
        .Select(document => document.Value)
        .ToList();

    /// <summary>
    /// Zero selected gives null rather than 0; otherwise the count is capped at
    /// MaxDocumentsCounter.
    /// </summary>
    public int? DocumentsCount => (SelectedDocuments?.Count ?? 0) == 0
        ? null
        : Math.Clamp(SelectedDocuments?.Count ?? 0, 0, MaxDocumentsCounter);

    public bool HasUnweightedItems => SelectedDocuments?.Any(document => document.FillStatus == Data.Enums.Services.WdcStatus.Empty) == true;
    #endregion

    #region Tasks

    private async Task SelectDocumentsAsync()
    {
        // While loading, CanSelectDocuments is false, so a second selection screen cannot be
        // opened from this command.
        IsLoading = true;

        var args = new TransportDocumentsSelectNavigationArgs(Phone, AgentId, _documents, null);

        var documents = await _navigationManager
            .NavigateAsync<TransportDocumentsSelectViewModel, TransportDocumentsSelectNavigationArgs, IEnumerable<TransportDocumentsSelectableItemViewModel>>(args);

        // A null result leaves the previous selection as it was.
        if (documents is not null)
        {
            _documents = documents.ToList();

            PublishUpdateMessage();

            await RaisePropertyChanged(nameof(DocumentsCount));
            await RaisePropertyChanged(nameof(HasUnweightedItems));
        }

        IsLoading = false;
    }

    private void ResetDocuments()
    {
        _documents = null;

        PublishUpdateMessage();

        RaisePropertyChanged(nameof(DocumentsCount));
        RaisePropertyChanged(nameof(HasUnweightedItems));

        SelectDocumentsCommand.RaiseCanExecuteChanged();
    }

    private bool CanSelectDocuments()
    {
        return (Phone.NotNullNorEmpty() || AgentId.HasValue) && !IsLoading;
    }

    private void PublishUpdateMessage()
    {
        var message = new ServiceDocumentsDocumentsUpdatedMessage(this);

        _messenger.Publish(message);
    }
    #endregion
}
