/*
 * Holds the editable header fields of a trade document for one edit screen: client name and phone,
 * shipment date, first payment share, agent details and market store. The constructor copies
 * values from the entity and picks which fields to load by the entity's runtime type. EditingMode,
 * set afterwards, decides what can be edited and how IsDataInCorrectFormat validates. Three
 * commands open a date prompt, the agent picker and the market store picker through the navigation
 * manager, and write the results back into properties that raise change notifications for the
 * flags that depend on them.
 */
using Acr.UserDialogs;
using Assistant.Data.Entities.Documents.Sales;
using Assistant.Data.Enums;
using Assistant.Data.Enums.Catalog;
using Assistant.Extensions;
using Assistant.ViewModel.Cart.Checkout;
using Assistant.ViewModel.Documents.Agent;
using RENRILIO.Commands;
using RENRILIO.Dialog;
using RENRILIO.Extensions;
using RENRILIO.Localization.Facades;
using RENRILIO.Localization.ViewModels;
using RENRILIO.MVVM.Navigation.Managers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Assistant.ViewModel.Documents.ContextActions;
using Assistant.Common;

namespace Assistant.ViewModel.Documents.Editing;

public class TradeDocumentEditInfoItemViewModel : MvxLocalizableItemViewModel
{
    private readonly IDialog _dialog;
    private readonly Regex _fullNumberRegex;
    private readonly BaseTradeDocumentEntity _documentEntity;
    private readonly long? _marketId;

    private string _clientName;
    private string _clientPhone;
    private DateTimeOffset? _shipmentDate;
    private int _firstPaymentPart;
    private string _agentTitle;
    private string _edrpou;
    private string _inn;
    private string _phoneNumber1;
    private string _phoneNumber2;
    private long? _agentId;
    private EditingMode _editingMode;
    private long? _selectedMarketStoreId;

    public TradeDocumentEditInfoItemViewModel(
        BaseTradeDocumentEntity documentEntity,
        ILocalizationFacade localizationFacade,
        INavigationManager navigationManager,
        IDialog dialog,
        long? marketId) : base(localizationFacade)
    {
        _documentEntity = documentEntity;
        _marketId = marketId;

        _dialog = dialog;
        // Accepts only a full number: the country prefix followed by exactly nine digits, 13
        // characters in all.
        _fullNumberRegex = new Regex("^\\+380\\d{9}$");

        // Only entities that carry client info fill the name and phone. Otherwise both stay null.
        if (documentEntity is IClientInfoEntity clientInfo)
        {
            _clientName = clientInfo.ClientName.ValueOfDefault(string.Empty);
            _clientPhone = clientInfo.ClientPhone.ValueOfDefault(string.Empty).ToUntrimmedPhoneNumber();
        }

        PaymentParts = new List<int>(AppHelper.GetPaymentParts());
        // This is the default share. For orders, InitializeOrderFields replaces it with the stored
        // paid percent.
        FirstPaymentPart = PaymentParts.First();

        // This runs before EditingMode is set, so validation notifications raised while loading
        // use the default mode.
        InitializeDocumentSpecificFields(documentEntity);

        NavigationManager = navigationManager;
        DocumentState = documentEntity.DocumentState;

        if (documentEntity is OrderEntity orderEntity)
        {
            _selectedMarketStoreId = orderEntity.StoreId;
            SelectedMarketStoreName = orderEntity.StoreName;
        }

        ChooseShipmentDateCommand = new SafeAsyncCommand(ChooseShipmentDateAsync);
        SelectAgentCommand = new SafeAsyncCommand(SelectAgentAsync);
        // Choosing a store is allowed only outside Regular mode.
        SelectMarketStoreCommand = new SafeAsyncCommand(SelectMarketStoreAsync, () => EditingMode != EditingMode.Regular);
    }

    public INavigationManager NavigationManager { get; }

    public EditingMode EditingMode
    {
        get => _editingMode;
        // The value is stored with no equality check, and the visibility and edit-permission flags
        // are always notified, because they all depend on the mode.
        set
        {
            _editingMode = value;

            IsDocumentStatusVisible = _editingMode == EditingMode.Regular;

            RaisePropertyChanged(() => IsDocumentStatusVisible);

            RaisePropertyChanged(() => CanEditClientInfo);
            RaisePropertyChanged(() => CanEditKzkInfo);
        }
    }

    public bool IsEditingModeRegular => EditingMode == EditingMode.Regular;

    public ISafeAsyncCommand ChooseShipmentDateCommand { get; }
    public ISafeAsyncCommand SelectAgentCommand { get; }
    public ISafeAsyncCommand SelectMarketStoreCommand { get; }

    public IList<int> PaymentParts { get; }
    public DocumentStateEntity<ActionType> DocumentState { get; }

    public bool IsDocumentStatusVisible { get; private set; }

    public long? SelectedMarketStoreId => _selectedMarketStoreId;

    public string ClientName
    {
        get => _clientName;
        set
        {
            if (SetProperty(ref _clientName, value))
            {
                RaisePropertyChanged(() => IsDataInCorrectFormat);
            }
        }
    }

    public string CountryCode => "+380";

    /// <summary>
    /// Rules: "-" or empty text is stored as typed. The first character entered into an empty field
    /// gets the prefix, so typing "6" gives "+3806". Later values are taken only up to 13
    /// characters, the length of a full number, and longer input is ignored. Notifications are
    /// raised even when nothing was stored.
    /// </summary>
    public string ClientPhone
    {
        get => _clientPhone;
        set
        {
            if (value == "-" || value.IsEmpty())
            {
                _clientPhone = value;
            }
            else if (_clientPhone.IsEmpty() && value.IsNotEmpty())
            {
                _clientPhone = CountryCode + value;
            }
            else if (value.IsNotEmpty() && value.Length <= 13)
            {
                _clientPhone = value;
            }

            RaisePropertyChanged(() => IsDataInCorrectFormat);
            RaisePropertyChanged(() => ClientPhone);
        }
    }

    public bool IsDataInCorrectFormat
    {
        get
        {
            // An empty phone counts as valid. A non-empty one must match the full-number pattern.
            var phoneNumberIsCorrect = ClientPhone.IsEmpty() || _fullNumberRegex.IsMatch(ClientPhone);
            // Sales need only a valid phone. In Regular mode, orders and invoices always pass.
            // Otherwise an order needs a name, a valid phone and a shipment date that is today or
            // later by local date, and an invoice needs an agent. Any other document type throws.
            return _documentEntity.Type switch
            {
                DocumentType.Sale => phoneNumberIsCorrect,
                DocumentType.Order when EditingMode is EditingMode.Regular => true,
                DocumentType.Order => ClientName.IsNotEmpty() && phoneNumberIsCorrect &&
                                      ShipmentDate.HasValue && ShipmentDate.Value.Date >= DateTimeOffset.Now.Date,
                DocumentType.Invoice when EditingMode is EditingMode.Regular => true,
                DocumentType.Invoice => AgentId.HasValue,
                _ => throw new ArgumentOutOfRangeException(nameof(_documentEntity.Type))
            };
        }
    }

    public DateTimeOffset? ShipmentDate
    {
        get => _shipmentDate;
        set
        {
            if (SetProperty(ref _shipmentDate, value))
            {
                RaisePropertyChanged(() => IsDataInCorrectFormat);
            }
        }
    }

    public int FirstPaymentPart
    {
        get => _firstPaymentPart;
        set
        {
            if (SetProperty(ref _firstPaymentPart, value))
            {
                RaisePropertyChanged(() => FirstPayment);
            }
        }
    }

    /// <summary>
    /// For example, a share of 30 is shown as "30 %".
    /// </summary>
    public string FirstPayment => $"{FirstPaymentPart} %";

    public string SelectedMarketStoreName { get; set; }

    public long? AgentId
    {
        get => _agentId;
        set => SetProperty(ref _agentId, value);
    }

    public virtual string AgentTitle
    {
        get => _agentTitle;
        set => SetProperty(ref _agentTitle, value);
    }

    public virtual string Edrpou
    {
        get => _edrpou;
        set => SetProperty(ref _edrpou, value);
    }

    public virtual string Inn
    {
        get => _inn;
        set => SetProperty(ref _inn, value);
    }

    public virtual string PhoneNumber1
    {
        get => _phoneNumber1;
        set => SetProperty(ref _phoneNumber1, value);
    }

    public virtual string PhoneNumber2
    {
        get => _phoneNumber2;
        set => SetProperty(ref _phoneNumber2, value);
    }

    public bool IsInvoiceDocument => _documentEntity.Type == DocumentType.Invoice;
    public bool IsKzkDocument => _documentEntity.Type == DocumentType.Order;

    public bool CanEditClientInfo
    {
        get
        {
            // Sales are always editable and invoices never are. Orders and any other type are
            // editable only in Duplicate mode.
            return _documentEntity.Type switch
            {
                DocumentType.Order when EditingMode == EditingMode.Duplicate => true,
                DocumentType.Sale => true,
                DocumentType.Invoice => false,
                _ => EditingMode == EditingMode.Duplicate
            };
        }
    }

    public bool CanEditKzkInfo => _documentEntity.Type == DocumentType.Order && EditingMode == EditingMode.Duplicate;

    public bool CanEditInvoiceInfo =>
        _documentEntity.Type == DocumentType.Invoice && EditingMode == EditingMode.Duplicate;

    /// <summary>
    /// The entity's runtime type selects one initializer. A type not listed here loads no extra
    /// fields.
    /// </summary>
    protected void InitializeDocumentSpecificFields(BaseTradeDocumentEntity documentEntity)
    {
        switch (documentEntity)
        {
            case SaleEntity saleEntity:
                InitializeSalesFields(saleEntity);
                break;

            case OrderEntity orderEntity:
                InitializeOrderFields(orderEntity);
                break;

            case InvoiceEntity invoiceEntity:
                InitializeInvoiceFields(invoiceEntity);
                break;
        }
    }

    protected virtual void InitializeSalesFields(SaleEntity saleEntity)
    {
    }

    protected virtual void InitializeOrderFields(OrderEntity orderEntity)
    {
        ShipmentDate = orderEntity.ShipmentDate;
        // The paid percent is truncated to an int, so 49.9 becomes 49.
        FirstPaymentPart = (int)orderEntity.PaidPercent;
    }

    protected virtual void InitializeInvoiceFields(InvoiceEntity invoiceEntity)
    {
        AgentId = invoiceEntity.AgentId;
        AgentTitle = invoiceEntity.AgentTitle;
        Edrpou = invoiceEntity.Edrpou;
        Inn = invoiceEntity.Inn;

        // Only the first two phone entries are copied. When the list is missing or short, the
        // phone fields stay unset.
        if (invoiceEntity.Phones?.Count > 0)
        {
            PhoneNumber1 = invoiceEntity.Phones?[0];
        }

        if (invoiceEntity.Phones?.Count > 1)
        {
            PhoneNumber2 = invoiceEntity.Phones?[1];
        }
    }

    private async Task ChooseShipmentDateAsync()
    {
        // Past dates cannot be picked. The picker opens on the current shipment date, or on now
        // when none is set.
        var confirmConfig = new DatePromptConfig
        {
            MinimumDate = DateTime.Now,
            SelectedDate = ShipmentDate?.DateTime ?? DateTime.Now,
            iOSPickerStyle = iOSPickerStyle.Wheels,
            OkText = Resources.Strings.OkTitle,
            CancelText = Resources.Strings.CancelText
        };

        var confirmResult = await _dialog.DatePromptAsync(confirmConfig);
        // A cancelled prompt leaves the date unchanged.
        if (confirmResult.Ok)
        {
            ShipmentDate = confirmResult.SelectedDate;
        }
    }

    private async Task SelectAgentAsync()
    {
        // Passes -1 when no agent is chosen yet, with an empty search. The picker uses the id only
        // to pre-select the matching row.
        var agentEntity =
            await NavigationManager
                .NavigateAsync<SelectAgentViewModel, (long id, string search), AgentEntity>((AgentId ?? -1, string.Empty));

        // Agent fields change only when an agent comes back. The phones are read by index, so a
        // missing second phone is whatever GetPhone returns for it.
        if (agentEntity != null)
        {
            AgentId = agentEntity.PotamusAgentId;
            AgentTitle = agentEntity.Title;
            Edrpou = agentEntity.Edrpou;
            Inn = agentEntity.Inn;
            PhoneNumber1 = agentEntity.GetPhone(0);
            PhoneNumber2 = agentEntity.GetPhone(1);
        }
    }

    private async Task SelectMarketStoreAsync()
    {
        var marketStoreResult = await NavigationManager
            .NavigateAsync<SelectMarketStoreViewModel, (long? marketId, long? selectedMarketStoreId), MarketStoreEntity>((_marketId, _selectedMarketStoreId));

        if (marketStoreResult != null)
        {
            _selectedMarketStoreId = marketStoreResult.Id;
            SelectedMarketStoreName = marketStoreResult.ToString();
            // SelectedMarketStoreName is an auto-property with no notification of its own, so the
            // change is raised by hand.
            RaisePropertyChanged(() => SelectedMarketStoreName);
        }
    }
}
