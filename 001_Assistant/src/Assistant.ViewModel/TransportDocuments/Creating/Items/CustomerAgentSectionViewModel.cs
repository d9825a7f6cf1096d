/*
 * Holds the client part of a transport document: either a customer, found by a typed phone number
 * or a card scan, or an agent picked on another screen, never both at once. Typing into
 * EnteredPhoneNumber normalizes the input, and a complete number starts a background customer
 * lookup; scanning and agent selection navigate away and take the screen's result. The Customer
 * and Agent setters clear each other, and each real change to either publishes a
 * ServiceDocumentsCustomerUpdatedMessage carrying this instance and refreshes all derived display
 * strings.
 */
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Assistant.Data.Entities.Customers;
using Assistant.Data.Entities.Documents.Sales;
using Assistant.Exceptions;
using Assistant.Extensions;
using Assistant.Managers.Customers;
using Assistant.Messages.Services;
using Assistant.Resources;
using Assistant.ViewModel.Documents.Agent;
using Assistant.ViewModel.TransportDocuments.Creating.Scan;
using RENRILIO.Commands;
using RENRILIO.Dialog;
using RENRILIO.Extensions;
using RENRILIO.Localization.Facades;
using RENRILIO.Localization.ViewModels;
using RENRILIO.Messengers;
using RENRILIO.MVVM.Navigation.Managers;

namespace Assistant.ViewModel.TransportDocuments.Creating.Items;

public class CustomerAgentSectionViewModel : MvxLocalizableItemViewModel
{
    private readonly INavigationManager _navigationManager;
    private readonly ICustomersManager _customersManager;

    private readonly IDialog _dialog;
    private readonly IMessenger _messenger;

    /// <summary>
    /// _fullPhoneRegex needs "+380" plus exactly nine digits and triggers the lookup; _phoneRegex
    /// allows zero to nine digits so partial input passes while typing.
    /// </summary>
    private readonly Regex _fullPhoneRegex;
    private readonly Regex _phoneRegex;
    /// <summary>
    /// Matches a leading optional "+", optional "3", optional "8" and a "0"; it is applied only to
    /// input longer than nine characters.
    /// </summary>
    private readonly Regex _countryCodeRemoveRegex;

    private string _enteredPhoneNumber;

    private bool _isLoading;

    private CustomerBioEntity _customer;
    private AgentItemViewModel _agent;

    public CustomerAgentSectionViewModel(
        INavigationManager navigationManager,
        ICustomersManager customersManager,
        IDialog dialog,
        ILocalizationFacade localizationFacade,
        IMessenger messenger)
        : base(localizationFacade)
    {
        _navigationManager = navigationManager;
        _customersManager = customersManager;

        _dialog = dialog;
        _messenger = messenger;

        _phoneRegex = new Regex("^\\+380\\d{0,9}$");
        _fullPhoneRegex = new Regex("^\\+380\\d{9}$");
        _countryCodeRemoveRegex = new Regex("^(\\+?3?8?0)(?!\\d{10})?");

        ScanForCustomerCommand = new SafeAsyncCommand(ScanForCustomerAsync);
        SelectAgentCommand = new SafeAsyncCommand(SelectAgentAsync);

        ResetSelectedCommand = new SafeCommand(ResetSelectedAsync);
    }

    #region Properties

    public string EnteredPhoneNumber
    {
        get => _enteredPhoneNumber;
        set
        {
            // "+380501234567" (13 chars) loses "+380" and becomes "501234567", and "0501234567"
            // loses its leading "0"; only the first match is replaced.
            if (value?.Length > 9 && _countryCodeRemoveRegex.IsMatch(value))
            {
                value = _countryCodeRemoveRegex.Replace(value, string.Empty, 1);
            }

            // Only the local digits are stored, and the prefix is re-added just for validation, so
            // null or empty input validates as "+380" and is accepted.
            var validatedPhoneNumber = "+380" + value;
            var result = _phoneRegex.IsMatch(validatedPhoneNumber);
            // Rejected input, such as letters or more than nine digits, is not stored; raising the
            // change makes the bound view read back the previous value.
            if (!result)
            {
                RaisePropertyChanged(nameof(EnteredPhoneNumber));
                return;
            }

            IsNumberInvalid = false;
            RaisePropertyChanged(nameof(IsNumberInvalid));

            // When the number equals the current customer's phone nothing is stored or searched,
            // so the Customer setter writing the phone back does not start another lookup.
            if (validatedPhoneNumber != Customer?.PhoneNumber && SetProperty(ref _enteredPhoneNumber, value))
            {
                if (_fullPhoneRegex.IsMatch(validatedPhoneNumber))
                {
                    // The search is not awaited; its result arrives later through the Customer
                    // setter, while the agent is cleared at once.
                    _ = SearchClientByPhoneAsync(validatedPhoneNumber);

                    Agent = null;
                }
            }
        }
    }

    public string AgentNameStringPresentation => Agent?.Title ?? string.Empty;

    public string ClientTypeStringPresentation => Customer is null ? Strings.TransportDocumentsAgentTitle : Strings.ClientOrderer;

    /// <summary>
    /// With no customer, shows the agent title or "-"; otherwise "Surname Name Patronymic", with
    /// "-" for a missing surname.
    /// </summary>
    public string ClientNameStringPresentation => Customer is null
        ? Agent?.Title ?? "-"
        : $"{Customer?.Surname ?? "-"} {Customer?.Name ?? string.Empty} {Customer?.Patronymic ?? string.Empty}";

    public string AgentEdrpou => $"{Strings.EdrpouTitle}: {Agent?.Edrpou.ValueOfDefault("-")}";

    public string AgentInn => $"{Strings.TransportDocumentsInnTitle} {Agent?.Inn.ValueOfDefault("-")}";

    public string ClientPhones
    {
        get
        {
            if (Customer is not null)
            {
                return Customer.PhoneNumber ?? "";
            }

            const string slash = "; ";
            // Agent phones count only when Phone1 is present: "111" and "222" give "111; 222",
            // Phone1 alone gives "111", and Phone2 without Phone1 gives "-".
            var isAgentPhonesPresented = Agent?.Phone1?.NotNullNorEmpty() == true;
            var agentPhones = Agent?.Phone1 ?? Agent?.Phone2 ?? "-";
            if (isAgentPhonesPresented && Agent.Phone2.NotNullNorEmpty())
            {
                agentPhones += slash + Agent.Phone2;
            }

            return isAgentPhonesPresented ? agentPhones : "-";
        }
    }

    /// <summary>
    /// Загрузка нового клиента по введенному коду выгоды или номеру телефона.
    /// </summary>
    public bool IsLoading
    {
        get => _isLoading;
        set => SetProperty(ref _isLoading, value);
    }

    public bool IsSelected => Agent is not null || Customer is not null;

    public bool IsNumberInvalid { get; private set; }

    public string InvalidPhoneMessage { get; private set; }

    public string SelectedPhone => Customer?.PhoneNumber ?? Agent?.Phone1 ?? string.Empty;

    public long? SelectedAgentId => Agent?.Id;

    public CustomerBioEntity Customer
    {
        get => _customer;
        private set
        {
            if (SetProperty(ref _customer, value))
            {
                // A non-null customer fills the phone field and clears the agent; setting null
                // leaves both untouched.
                if (Customer is not null)
                {
                    EnteredPhoneNumber = Customer.PhoneNumber;

                    Agent = null;
                }

                // One selection can publish twice, because clearing a previous agent publishes
                // from the Agent setter too.
                PublishUpdateMessage();

                RaisePropertyChanged(nameof(IsSelected));
                RaisePropertyChanged(nameof(AgentNameStringPresentation));
                RaisePropertyChanged(nameof(ClientTypeStringPresentation));
                RaisePropertyChanged(nameof(ClientNameStringPresentation));
                RaisePropertyChanged(nameof(AgentEdrpou));
                RaisePropertyChanged(nameof(AgentInn));
                RaisePropertyChanged(nameof(ClientPhones));
            }
        }
    }

    public AgentItemViewModel Agent
    {
        get => _agent;
        set
        {
            if (SetProperty(ref _agent, value))
            {
                // Emptying the phone field also resets IsNumberInvalid, since empty input
                // validates.
                if (Agent is not null)
                {
                    EnteredPhoneNumber = string.Empty;
                    Customer = null;
                }

                PublishUpdateMessage();

                RaisePropertyChanged(nameof(IsSelected));
                RaisePropertyChanged(nameof(AgentNameStringPresentation));
                RaisePropertyChanged(nameof(ClientTypeStringPresentation));
                RaisePropertyChanged(nameof(ClientNameStringPresentation));
                RaisePropertyChanged(nameof(AgentEdrpou));
                RaisePropertyChanged(nameof(AgentInn));
                RaisePropertyChanged(nameof(ClientPhones));
                RaisePropertyChanged(nameof(SelectedAgentId));
            }
        }
    }
    #endregion

    #region Commands

    public ISafeAsyncCommand ScanForCustomerCommand { get; }

    public ISafeAsyncCommand SelectAgentCommand { get; }

    public ISafeCommand ResetSelectedCommand { get; }

    #endregion

    #region Tasks

    private async Task ScanForCustomerAsync()
    {
        // IsLoading stays true while the scan screen is open and is reset in finally even when
        // navigation throws.
        IsLoading = true;
        try
        {
            Customer = await _navigationManager.NavigateAsync<CustomerCymelorSearchByScanViewModel, CustomerBioEntity>();
        }
        catch (ApiResourceNotFoundException e)
        {
            // A not-found lookup is shown in a dialog; other exceptions are not caught here.
            await _dialog.ShowAsync(Strings.ErrorTitle, e.Message, "Ок");
        }
        finally
        {
            IsLoading = false;
        }
    }

    private async Task SelectAgentAsync()
    {
        IsLoading = true;

        try
        {
            // The current agent id, or -1 when none is chosen, goes to the selection screen with
            // an empty string.
            var agentEntity =
                await _navigationManager.NavigateAsync<SelectAgentViewModel, (long, string), AgentEntity>(
                    (Agent?.Id ?? -1L, string.Empty));

            // A null result keeps the previous agent.
            if (agentEntity is not null)
            {
                Agent = new AgentItemViewModel(agentEntity, true);
            }
        }
        finally
        {
            IsLoading = false;
        }
    }

    private async Task SearchClientByPhoneAsync(string phone)
    {
        IsLoading = true;
        try
        {
            Customer = await _customersManager.GetCustomerByPhoneNumberAsync(phone);
        }
        catch (ApiResourceNotFoundException)
        {
            // The app's ApiResourceNotFoundException is shown as an invalid number and the
            // library's NotFoundException as a missing client; since the call is not awaited,
            // other exceptions never reach the EnteredPhoneNumber setter.
            InvalidPhoneMessage = Strings.InvalidPhoneNumber;
            IsNumberInvalid = true;
        }
        catch (RENRILIO.Exceptions.NotFoundException)
        {
            InvalidPhoneMessage = Strings.ClientNotFound;
            IsNumberInvalid = true;
        }
        finally
        {
            // Both flags have private setters that do not notify, so their changes are raised here
            // on every path.
            IsLoading = false;

            RaisePropertyChanged(nameof(IsNumberInvalid));
            RaisePropertyChanged(nameof(InvalidPhoneMessage));
        }
    }

    private void ResetSelectedAsync()
    {
        //Порядок действий важен. Метод сначала обновляет агента, затем клиента
        Agent = null;
        Customer = null;

        EnteredPhoneNumber = string.Empty;

        // Published even when the setters above changed nothing, so a reset always notifies
        // subscribers.
        PublishUpdateMessage();

        RaisePropertyChanged(nameof(AgentNameStringPresentation));
        RaisePropertyChanged(nameof(IsSelected));
    }

    private void PublishUpdateMessage()
    {
        var message = new ServiceDocumentsCustomerUpdatedMessage(this);

        _messenger.Publish(message);
    }
    #endregion
}
