/*
 * Represents one section card of the transport-document creation form, built from a
 * CategoryEntity. UpdateSectionState decides from the category id whether the card is enabled.
 * EditAsync, run by EditCommand, opens the editing screen for an enabled card, passing the
 * category and the shared customer/agent section. After that screen returns, it runs the owner's
 * callback command with this card.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Assistant.Data.Entities.Documents.Services.Metadata;
using Assistant.Data.Enums.Services;
using Assistant.EventArgs.Services;
using Assistant.ViewModel.OnlineOrders.Preview.Items;
using Assistant.ViewModel.TransportDocuments.Editing;
using RENRILIO.Commands;
using RENRILIO.Localization.Facades;
using RENRILIO.MVVM.Navigation.Managers;

namespace Assistant.ViewModel.TransportDocuments.Creating.Items;

public class TransportDocumentCategoryItemViewModel : SectionItemViewModel
{
    private readonly INavigationManager _navigationManager;
    private readonly ISafeCommand<TransportDocumentCategoryItemViewModel> _onPropertyChangedCommand;

    /// <summary>
    /// Passed to the editing screen with every edit.
    /// </summary>
    public readonly CustomerAgentSectionViewModel CustomerAgentSection;
    private ServicesSectionState _sectionState;

    public TransportDocumentCategoryItemViewModel(
        ILocalizationFacade localizationFacade,
        INavigationManager navigationManager,
        CategoryEntity categoryEntity,
        ISafeCommand<TransportDocumentCategoryItemViewModel> propertyChangedCommand,
        CustomerAgentSectionViewModel customerAgentSection)
        : base(categoryEntity.Label, localizationFacade)
    {
        _navigationManager = navigationManager;
        _onPropertyChangedCommand = propertyChangedCommand;
        CustomerAgentSection = customerAgentSection;

        CategoryEntity = categoryEntity;

        EditCommand = new SafeAsyncCommand(EditAsync);

        UpdateSectionState();
    }

    #region Properties

    public CategoryEntity CategoryEntity { get; }
    public ISafeAsyncCommand EditCommand { get; }

    public string Description => CategoryEntity.Description;

    public virtual bool IsFilled => false;

    public ServicesSectionState SectionState
    {
        get => _sectionState;
        set => SetProperty(ref _sectionState, value);
    }

    public bool IsEnabled => SectionState == ServicesSectionState.Enabled;

    #endregion

    #region Commands

    public void UpdateSectionState(ServicesSectionState? state = null)
    {
        // Client info is always enabled and the document section always disabled, whatever state
        // is passed; delivery and payment take the given state, or the enum's default when none is
        // given, as in the constructor call.
        switch (CategoryEntity.Id)
        {
            case ServicesCreateCategoryType.ClientInfo:
                SectionState = ServicesSectionState.Enabled;
                break;
            case ServicesCreateCategoryType.Document:
                SectionState = ServicesSectionState.Disabled;
                break;
            case ServicesCreateCategoryType.DeliveryDetails:
                SectionState = state ?? default;
                break;
            case ServicesCreateCategoryType.PaymentDetails:
                SectionState = state ?? default;
                break;
            default:
                // Any other category id throws, also during construction.
                throw new ArgumentOutOfRangeException();
        }

        // IsEnabled is computed from SectionState, so it is raised after every update.
        RaisePropertyChanged(nameof(IsEnabled));
    }

    protected virtual async Task EditAsync(CancellationToken cancellationToken)
    {
        // A disabled card ignores the command.
        if (!IsEnabled)
        {
            return;
        }

        var args = new ServicesEditEventArgs(CategoryEntity, CustomerAgentSection, true);

        await _navigationManager.NavigateAsync<TransportDocumentEditInfoViewModel, ServicesEditEventArgs, object>(args);

        // Runs only after the awaited editing screen returns, handing this card to the owner's
        // callback.
        _onPropertyChangedCommand.Execute(this);
    }

    #endregion
}
